/*
 * Saves and restores this form's layout under a subkey of the current user's registry key, named
 * Form_Main.strRegKey plus strAddRegKey. The main value is a seven-string array holding the
 * version, client size, font and button-visibility flag. Each graphical object is stored under its
 * own name. Restoring rebuilds the objects in order and sets bRestored only if every one was read;
 * any exception is swallowed, and OnLoad then falls back to DefaultView.
 */
using System;
using System.Windows.Forms;
using MoveGraphLibrary;
using Microsoft.Win32;

namespace UserDrivenApplications {
    public partial class Form_Tuning_Person : Form {
        #region SaveIntoRegistry
        private void SaveIntoRegistry() {
            string keyMain = Form_Main.strRegKey + strAddRegKey;
            RegistryKey rk = null;

            try {
                rk = Registry.CurrentUser.CreateSubKey(keyMain);
                if (rk != null) {
                    // Index 0 is the version, 1 and 2 are the client width and height, 3 to 5 are
                    // the font name, size and style, and 6 is the visibility flag.
                    string[] mainData = new string[] {
                                              m_version.ToString()
                                            , ClientSize.Width.ToString()
                                            , ClientSize.Height.ToString()
                                            , fntSelected.Name.ToString()
                                            , fntSelected.SizeInPoints.ToString()
                                            , ((int)fntSelected.Style).ToString()
                                            , bShowButtons.ToString()
                    };
                    rk.SetValue(nameMain, mainData, RegistryValueKind.MultiString);

                    // The names used here must match those read back in RestoreFromRegistry.
                    info1.IntoRegistry(rk, "Info");

                    personSample.IntoRegistry(rk, "personSample");
                    btnClr_Area.IntoRegistry(rk, "btnClr_Area");
                    btnOK.IntoRegistry(rk, "btnOK");

                    btnClr_Birth.IntoRegistry(rk, "btnClr_Birth");
                    btnFont_Birth.IntoRegistry(rk, "btnFont_Birth");
                    scBirth.IntoRegistry(rk, "scBirth");
                    groupBirth.IntoRegistry(rk, "groupBirth");

                    btnClr_Name.IntoRegistry(rk, "btnClr_Name");
                    btnFont_Name.IntoRegistry(rk, "btnFont_Name");
                    scName.IntoRegistry(rk, "scName");
                    groupName.IntoRegistry(rk, "groupName");

                    btnClr_Death.IntoRegistry(rk, "btnClr_Death");
                    btnFont_Death.IntoRegistry(rk, "btnFont_Death");
                    scDeath.IntoRegistry(rk, "scDeath");
                    groupDeath.IntoRegistry(rk, "groupDeath");
                }
            } catch {
                // doesn't matter, default parameters will be used
            } finally {
                if (rk != null) { rk.Close(); }
            }
        }
        #endregion
        #region RestoreFromRegistry
        private void RestoreFromRegistry() {
            string keyMain = Form_Main.strRegKey + strAddRegKey;
            RegistryKey rk = null;

            try {
                // Opens the key read-only; when it is missing, rk stays null and nothing is
                // restored.
                rk = Registry.CurrentUser.OpenSubKey(keyMain);
                if (rk != null) {
                    // A value of another type makes the cast throw, which the catch below absorbs.
                    string[] mainData = (string[])rk.GetValue(nameMain);
                    // Saved data is accepted only when it has all seven strings and version 806. A
                    // non-numeric first string throws a format exception and is absorbed below.
                    if (mainData != null && mainData.Length == 7
                            && Convert.ToInt32(mainData[0]) == 806) {

                        ClientSize = Auxi_Convert.ToSize(mainData, 1);

                        // Built from index 3 onward, where the name, size and style were saved.
                        fntSelected = Auxi_Convert.ToFont(mainData, 3);
                        bShowButtons = Convert.ToBoolean(mainData[6]);

                        info1 = Info_Resizable.FromRegistry(this, mover, rk, "Info");

                        personSample = Person.FromRegistry(this, mover, rk, "personSample");
                        btnClr_Area = Button_Drawing.FromRegistry(this, mover, rk
                            , "btnClr_Area"
                            , Auxi_Drawing.ButtonTop_Rainbow);
                        btnOK = Button_Text.FromRegistry(this, mover, rk, "btnOK");
                        // Any early return leaves bRestored false; OnLoad then calls DefaultView,
                        // which replaces whatever was assigned so far.
                        if (fntSelected == null || info1 == null
                           || personSample == null || btnClr_Area == null || btnOK == null) { return; }
                        // Rebuilt here so the title font follows the restored font rather than the
                        // form's.
                        FontTitleDefault();

                        btnClr_Birth = Button_Drawing.FromRegistry(this, mover, rk
                                     , "btnClr_Birth", Auxi_Drawing.ButtonTop_Rainbow);
                        btnFont_Birth = Button_Drawing.FromRegistry(this, mover, rk
                                     , "btnFont_Birth", Auxi_Drawing.ButtonTop_Letters);
                        // Wraps the designer text box, so only the wrapper's settings come from
                        // the registry.
                        scBirth = Control_Solitary.FromRegistry(this, mover, rk
                            , "scBirth", textboxBirth);
                        if (btnClr_Birth == null || btnFont_Birth == null || scBirth == null) { return; }
                        // Restored after its elements because the delegates passed here read them.
                        groupBirth = Group_ElasticFrame.FromRegistry(this, mover, rk, "groupBirth"
                                    , new Delegate_Bounds(ElemsArea_groupBirth)
                                    , new Delegate_Draw(DrawElems_groupBirth)
                                    , new Delegate_Move(SynchroMove_groupBirth)
                                    , new Delegate_IntoMover(IntoMover_groupBirth));

                        btnClr_Name = Button_Drawing.FromRegistry(this, mover, rk
                                    , "btnClr_Name", Auxi_Drawing.ButtonTop_Rainbow);
                        btnFont_Name = Button_Drawing.FromRegistry(this, mover, rk
                                     , "btnFont_Name", Auxi_Drawing.ButtonTop_Letters);
                        scName = Control_Solitary.FromRegistry(this, mover, rk
                                     , "scName", textboxName);
                        if (btnClr_Name == null || btnFont_Name == null || scName == null) { return; }
                        groupName = Group_ElasticFrame.FromRegistry(this, mover, rk, "groupName"
                                    , new Delegate_Bounds(ElemsArea_groupName)
                                    , new Delegate_Draw(DrawElems_groupName)
                                    , new Delegate_Move(SynchroMove_groupName)
                                    , new Delegate_IntoMover(IntoMover_groupName));

                        btnClr_Death = Button_Drawing.FromRegistry(this, mover, rk
                                     , "btnClr_Death", Auxi_Drawing.ButtonTop_Rainbow);
                        btnFont_Death = Button_Drawing.FromRegistry(this, mover, rk
                                     , "btnFont_Death", Auxi_Drawing.ButtonTop_Letters);
                        scDeath = Control_Solitary.FromRegistry(this, mover, rk
                                     , "scDeath", textboxDeath);
                        if (btnClr_Death == null || btnFont_Death == null || scDeath == null) { return; }
                        groupDeath = Group_ElasticFrame.FromRegistry(this, mover, rk, "groupDeath"
                                    , new Delegate_Bounds(ElemsArea_groupDeath)
                                    , new Delegate_Draw(DrawElems_groupDeath)
                                    , new Delegate_Move(SynchroMove_groupDeath)
                                    , new Delegate_IntoMover(IntoMover_groupDeath));

                        if (groupBirth == null || groupName == null
                           || groupDeath == null) { return; }

                        // Reached only when every object above was read without a null.
                        bRestored = true;
                    }
                }
            } catch {
                // doesn't matter, default parameters will be used
            } finally {
                // The key is closed whether or not reading succeeded.
                if (rk != null) { rk.Close(); }
            }
        }
        #endregion
    }
}
