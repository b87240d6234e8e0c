/*
 * Edits the horizontal numeric scale passed in as Scale_Numbers through a form of movable
 * graphical controls: check boxes, numeric boxes, buttons, three text boxes and a text-positioning
 * SAMPLE, nested in five Group_ArbitraryElements frames. OnLoad either rebuilds the whole layout
 * from the registry or builds the default one, registers every visible object with one shared
 * Mover, and then loads the scale's current values into the controls. Mouse handlers route presses
 * and releases through the Mover, write each change straight into scaleSrc and raise Changed;
 * right clicks pick one of the context menus made in InitializeComponent. Closing the form saves
 * layout and fonts back to the registry under a version number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Win32;   // for Registry
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    public partial class Form_Tuning_ScaleNumbersHor : Form
    {
        /// <summary>
        /// Appended to the executable-based registry path in both SaveIntoRegistry and
        /// RestoreFromRegistry, so the two methods read and write the same subkey.
        /// </summary>
        const string strAddRegKey = "Form_Tuning_ScaleNumbersHor";
        /// <summary>
        /// Name of the multi-string value that holds version, client size and font; the remaining
        /// registry entries are written by the elements themselves under their own names.
        /// </summary>
        const string nameMain = "Main";
        /// <summary>
        /// Stored as the first string of the Main value; RestoreFromRegistry accepts saved data
        /// only when it reads back this same number, otherwise the default layout is built.
        /// </summary>
        int m_version = 801 ;

        #region data

        /// <summary>
        /// Screen point received by the constructor and handed to Auxi_Common.FormPosition in
        /// OnLoad to place the form.
        /// </summary>
        private Point ptMouseInit ;
        /// <summary>
        /// Length given to the TextPositioning sample; 2 * halfline, that is 100 pixels, is also
        /// the gap DefaultView leaves between the sample's anchor and the groups Values and Lines.
        /// </summary>
        private float halfline = 50 ;
        /// <summary>
        /// Side of the square logo button; OnLoad and OnClientSizeChanged keep it 1 pixel from the
        /// left and bottom edges, so at a client height of 577 its top is at 577 - 21 = 556.
        /// </summary>
        private float fLogoSide = 20 ;
        private string txtInfo =
        "Scale consists of six different parts;\n" +
        "at any moment at least one of them is visible.  \n" +
        "Their appearance is regulated by six check boxes.\n" +
        "Movement and rotation of SAMPLE causes\n" +
        "the identical move of all values along scale.\n" +
        "Lining (and rotation center) is marked in red;\n"+
        "click any violet spot to change this center.\n" +
        "Menu can be called on many elements and\n" +
        "at empty places inside and outside groups." ;    
        /// <summary>
        /// The scale being edited; every handler writes its change into this object and then raises
        /// Changed through UpdateSourceForm.
        /// </summary>
        private Scale_Numbers scaleSrc ;
        //
        public event EventHandler Changed ;
        //
        private Mover mover ;
        // mouse reference points
        private Point ptMouse_Down ;
        /// <summary>
        /// Release point of the last mouse-up; the Modify commands of the context menus open their
        /// tuning forms at the screen equivalent of this point.
        /// </summary>
        private Point ptMouse_Up ;
        // fonts
        private Font fntSelected ;      // selected font
        /// <summary>
        /// Bold, 1.1 times the size of fntSelected; title font of the groups Left, Inner and Right
        /// when the DefaultView_* methods build them.
        /// </summary>
        private Font fntInnerTitle ;    // for inner groups
        /// <summary>
        /// Bold italic, 1.15 times the size of fntSelected; title font of the groups Values and
        /// Lines in their default views.
        /// </summary>
        private Font fntTitleDefault ;  // for groups Lines and Values
        // pressed buttons and controls
        private Group_ArbitraryElements groupPressed = null ;
        /// <summary>
        /// Together with groupPressed above, each of these fields is set in OnMouseDown to the
        /// object the Mover caught, and is read later by OnMouseUp or by the context-menu handlers,
        /// which therefore act on whatever element was pressed last.
        /// </summary>
        private CheckBox_GR checkboxPressed = null ;
        private NumericUpDown_GR numericPressed = null ;
        private Button_GR btnPressed = null ;
        private RadioButton_GR radiobtnPressed = null ;
        private Comment_ToRectangle cmntPressed = null ;
        /// <summary>
        /// Set by MouseDown_Control when one of the three text boxes is pressed;
        /// Click_miFont_Control changes the font of this control.
        /// </summary>
        private Control ctrlPressed = null ;
        private Control_Solitary scPressed = null ;
        // primary groups
        private Group_ArbitraryElements groupValues;
        /// <summary>
        /// Buttons of group Values: swap the two end values, choose the numbers' color, choose
        /// their font, and choose the number format.
        /// </summary>
        private Button_Drawing btnSwapValues_LeftRight;
        private Button_Drawing btnClr_Values;
        private Button_Drawing btnFont_Values;
        private Button_Text btnFormat;
        // inner groups
        private Group_ArbitraryElements groupLeftValue;
        private CheckBox_GR checkShow_LeftValue;
        private CheckBox_GR checkAdjustToGrid_LeftValue;
        /// <summary>
        /// Wraps textLT so the Mover can move it together with the graphical elements and resize it
        /// by mouse in width only (Resizing.WE).
        /// </summary>
        private Control_Solitary scLeftValue;
        //
        private Group_ArbitraryElements groupInnerValues;
        private CheckBox_GR checkShow_InnerValues ;
        /// <summary>
        /// EnableStatus_byGridOrigin enables textStep only while index 0 of this pair is selected
        /// and numInnerValues only while index 1 is.
        /// </summary>
        private Group_RadioButtons groupRadios ;
        private Control_Solitary scGridStep ;
        private NumericUpDown_GR numInnerValues ;
        //
        private Group_ArbitraryElements groupRightValue;
        private CheckBox_GR checkShow_RightValue;
        private CheckBox_GR checkAdjustToGrid_RightValue;
        private Control_Solitary scRightValue;
        //
        private TextPositioning positioningSample ;
        /// <summary>
        /// Font of SAMPLE only; the scale's own numbers font is changed through btnFont_Values.
        /// </summary>
        private Font m_fntSample ;
        // primary group Lines
        private Group_ArbitraryElements groupLines ;
        private CheckBox_GR checkMainLine ;
        private CheckBox_GR checkInnerTicks ;
        private CheckBox_GR checkEndTicks ;
        private NumericUpDown_GR numLength_Ticks ;
        /// <summary>
        /// Its limits follow numLength_Ticks through SubticksRegulationByTicks, which keeps the
        /// subticks value below the tick length whenever it runs.
        /// </summary>
        private NumericUpDown_GR numLength_Subticks ;
        private NumericUpDown_GR numSubIntervals ;
        private Button_Drawing btnClr_Lines ;
        /// <summary>
        /// A click calls scaleSrc.FlipTicks; EnableStatus_btnFlipTicks enables it only while inner
        /// ticks or end ticks are checked.
        /// </summary>
        private Button_Drawing btnFlipTicks_Ver;
        // values concerning controls
        private Size sizeValueLT_default ;
        private Size sizeStep_default ;
        private Size sizeValueRB_default ;
        //
        private Button_Drawing btnLogo ;
        //
        private Info_Resizable info ;
        // constructional tools
        private int nBtnSize = 30 ;

        /// <summary>
        /// Upper bound for the subticks maximum: with ticks 30 long, SubticksRegulationByTicks sets
        /// the maximum to Math.Min(29, 16) = 16.
        /// </summary>
        int nMaxAllowedSubticks = 16 ;

        /// <summary>
        /// Brush and pens in the system menu-highlight color, used for the icons drawn by
        /// DrawSwapValuesLR_onBtn and DrawFlipTicks_Ver_onBtn.
        /// </summary>
        SolidBrush brushOnBtns = new SolidBrush ( SystemColors.MenuHighlight );

        Pen penOnBtns_2 = new Pen ( SystemColors.MenuHighlight, 2 ) ;
        Pen penOnBtns_1 = new Pen ( SystemColors.MenuHighlight) ;

        // restored parameters
        bool bAfterInit = false ;
        /// <summary>
        /// bAfterInit turns true only at the end of OnLoad and guards code that would touch objects
        /// not built yet; bRestored tells OnLoad whether the registry supplied a complete layout.
        /// </summary>
        bool bRestored = false ;

        #endregion    
    
        /// <summary>
        /// Only records its inputs, the default box sizes and the fonts; no graphical element is
        /// built here, OnLoad builds them either from the registry or through DefaultView.
        /// </summary>
        public Form_Tuning_ScaleNumbersHor(Scale_Numbers scale_src, Point ptScreen)
        {
            InitializeComponent();
            // The single Mover shared by every graphical element of the form; every element
            // constructor and FromRegistry call below receives it.
            mover = new Mover(this);
            //
            scaleSrc = scale_src;
            ptMouseInit = ptScreen;
            //
            sizeValueLT_default = textLT.Size ;
            sizeStep_default = textStep.Size ;
            sizeValueRB_default = textRB.Size ;
            //
            fntSelected = this.Font;
            // Derives the two title fonts from fntSelected, so it has to follow the assignment
            // above.
            FontTitleDefault();
            m_fntSample = new Font ( "Courier", 12 );
        }
        
        /// <summary>
        /// Order matters here: all elements must exist before the logo is placed, the Mover is
        /// filled and UpdateViewByScale writes the scale's values into the controls, and bAfterInit
        /// is set last so the ClientSize changes made earlier don't reach btnLogo. FormPosition
        /// receives three quarters of the primary monitor size, for a 1920 x 1080 monitor 1440 and
        /// 810.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {

            // On any failure it returns with bRestored still false; ClientSize and fntSelected may
            // already hold restored values then, and DefaultView rebuilds every element over that
            // partial state while keeping a non-null restored font.
            RestoreFromRegistry();
            if ( ! bRestored )
            {
                DefaultView();
            }
            // Created after the layout, because its position uses the ClientSize set by either the
            // registry or DefaultView; it is neither movable nor resizable.
            btnLogo = new Button_Drawing ( this, mover,
                new RectangleF ( 1, ClientSize.Height - (fLogoSide + 1) , fLogoSide, fLogoSide ),
                new Delegate_DrawInRect( Auxi_Drawing.Draw_Logo ) ) ;
            btnLogo.Resizing = Resizing.None ;
            btnLogo.Movable = false ;
            //
            scaleSrc.HorParamsForm = this;
            //
            Location = Auxi_Common.FormPosition(this, ptMouseInit,
                SystemInformation.PrimaryMonitorSize.Width * 3 / 4,
                SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
            // Fills the Mover only now, when every element exists, whichever way the layout was
            // produced.
            RenewMover();
            // Copies the scale's values into the controls and sets the enabled states that depend
            // on them.
            UpdateViewByScale();
            //
            bAfterInit = true;
        }

        /// <summary>
        /// Closes any tuning forms opened from this form's elements, detaches the form from the
        /// scale and then saves the layout; the registry write swallows its own errors.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            CloseTuningForms();
            scaleSrc.HorParamsForm = null;
            SaveIntoRegistry();
        }

        private void OnClientSizeChanged ( object sender, EventArgs e )
        {
            // ClientSize is assigned by RestoreFromRegistry or DefaultView before OnLoad creates
            // btnLogo, so this guard keeps those early changes away from a null logo.
            if ( bAfterInit )
            {
                btnLogo.Location = new PointF ( 1, ClientSize.Height - ( fLogoSide + 1 ) ) ;
                Invalidate() ;
            }
        }

        /// <summary>
        /// For a 9-point fntSelected the inner title font becomes 9.9 points bold and the default
        /// title font 10.35 points bold italic; both fonts are recreated from the current
        /// fntSelected, so any change of fntSelected must be followed by another call, as in
        /// Click_miFont.
        /// </summary>
        private void FontTitleDefault()
        {
            fntInnerTitle = new Font(fntSelected.FontFamily,
                fntSelected.SizeInPoints * 1.1f, FontStyle.Bold);
            fntTitleDefault = new Font ( fntSelected.FontFamily,
                    fntSelected.SizeInPoints * 1.15f, 
                    FontStyle.Bold | FontStyle.Italic ) ;
        }

        #region view & update
        /// <summary>
        /// Pushes scaleSrc into the controls that already exist and creates nothing; after any
        /// DefaultView_* rebuild it is called to fill the new, blank elements.
        /// </summary>
        private void UpdateViewByScale ()
        {
            ShowPhysParams () ;
            // Index 0 stands for ByStep, as in OnMouseUp.
            groupRadios.SelectButton ( scaleSrc.GridOrigin == GridOrigin.ByStep? 0 : 1 ) ;
            // Reads groupRadios.SelectedButton, so it must follow SelectButton.
            EnableStatus_byGridOrigin();
            //
            checkShow_LeftValue.Checked = scaleSrc.ShowNumLT ;
            checkShow_InnerValues.Checked = scaleSrc.ShowNumInner ;
            checkShow_RightValue.Checked = scaleSrc.ShowNumRB ;
            //
            FillGroupLines ();
            // The button states and the lock on the six checks depend on the check boxes set just
            // above, so they come after them.
            EnableStatus_btnClr_Lines();
            EnableStatus_btnFlipTicks();
            //
            EnableStatus_SixCheckers () ;
            //
            ViewByImmutableParams ();
            // Moves SAMPLE to the scale's current angle, distance, basis point and text angle.
            positioningSample.UpdateView ( scaleSrc.AngleToTextBasis,
                scaleSrc.DistanceToTextBasis, scaleSrc.TextsBasis, scaleSrc.TextsAngle ) ;
        }

        /// <summary>
        /// Builds the full default layout from scratch: groups Values and Lines side by side along
        /// the top, SAMPLE to the lower right of them and the info text below Values, then sizes
        /// the client area around all of them. Every element object is replaced, so both callers
        /// run UpdateViewByScale and RenewMover afterwards.
        /// </summary>
        private void DefaultView ()
        {
            // RestoreFromRegistry can leave fntSelected null when the saved font can't be rebuilt;
            // the form font is the fallback then.
            if ( fntSelected == null )
            {
                fntSelected = this.Font;
            }
            Spaces spaceHere = new Spaces ( this, fntSelected ) ;
            float formHalfSpace = spaceHere.FormSideSpace ;
            // group positions
            //
            PointF ptLT = new PointF ( formHalfSpace, 30 ) ;
            DefaultView_groupValues ( ptLT ) ;
            // groupValues is first built at Y = 30 and then moved, so its title, which rises
            // TitleProminence above the frame, sits FormTopSpace below the client top.
            ptLT.Y = spaceHere.FormTopSpace + groupValues.TitleProminence ;
            groupValues.Location = ptLT ;
            //
            ptLT.X = groupValues.Right + spaceHere.Hor_betweenFrames ;
            // groupLines starts one inter-frame space to the right of groupValues, with its frame
            // top level with the frame top of groupValues.
            ptLT.Y = groupValues.FrameArea.Top ;
            DefaultView_groupLines ( ptLT ) ;
            //
            PointF ptAnchor = new PointF ( groupValues.Right + 2 * halfline,
                groupLines.Bottom + 2 * halfline  ) ;
            // The anchor lies 2 * halfline (100 pixels) right of groupValues and below groupLines;
            // the sample starts with the scale's line direction, angle and distance to the basis,
            // basis point and text angle.
            positioningSample = new TextPositioning (
                this, mover, ptAnchor, scaleSrc.LineDirection, halfline,
                Color.Black, scaleSrc.AngleToTextBasis, scaleSrc.DistanceToTextBasis, scaleSrc.TextsBasis,
                "SAMPLE", m_fntSample, scaleSrc.TextsAngle, ForeColor ) ;
            //
            info = new Info_Resizable ( this, mover,
                new PointF ( 40, groupValues.Bottom + spaceHere.Ver_betweenFrames ),
                txtInfo, fntSelected, this.ForeColor, Color.LightYellow ) ;
            //
            ClientSize = Size.Round ( new SizeF ( Math.Max ( Math.Max ( 
                groupLines.Right, info.Right ), positioningSample.RectAround.Right ) + spaceHere.FormSideSpace ,
                info.Bottom + spaceHere.FormBtmSpace ) ) ;
        }

        /// <summary>
        /// Builds the three inner groups first, because the bounds, drawing and moving delegates of
        /// group Values all reach into them, then the four buttons and the Values group itself.
        /// Left sits at (ptLT.X + 20, ptLT.Y + 20), Right beside it three inter-frame spaces away
        /// with the same frame top, Inner under Left, and the buttons in a row right of Inner with
        /// Format under Swap.
        /// </summary>
        private void DefaultView_groupValues ( PointF ptLT )
        {
            Spaces spaceHere = new Spaces ( this, fntSelected ) ;
            // inner groups
            //
            PointF ptLTInner = new PointF ( ptLT.X + 20, ptLT.Y + 20 ) ;
            DefaultView_groupLeftValue ( ptLTInner ) ;
            //
            ptLTInner.X = groupLeftValue.Right + 3 * spaceHere.Hor_betweenFrames ;
            ptLTInner.Y = groupLeftValue.FrameArea.Top ;
            DefaultView_groupRightValue ( ptLTInner ) ;
            //
            ptLTInner.X = ptLT.X + 20 ;
            // Inner starts at the same X as Left and goes below it, with Left's title prominence
            // added to the minimal vertical space.
            ptLTInner.Y = groupLeftValue.Bottom + spaceHere.VerMin + groupLeftValue.TitleProminence ;
            DefaultView_groupInnerValues ( ptLTInner ) ;
            //
            float top = groupInnerValues.FrameArea.Top ;
            // Swap button
            btnSwapValues_LeftRight = new Button_Drawing (  this, mover,
                new RectangleF ( groupInnerValues.Right + 30, top, nBtnSize, nBtnSize),
                new Delegate_DrawInRect(DrawSwapValuesLR_onBtn ) ) ;
            btnSwapValues_LeftRight.Resizing = Resizing.None;
            // Color button
            btnClr_Values = new Button_Drawing ( this, mover,
                new RectangleF(btnSwapValues_LeftRight.Right + spaceHere.HorMin, top, nBtnSize, nBtnSize),
                new Delegate_DrawInRect( Auxi_Drawing.ButtonTop_Rainbow) ) ;
            btnClr_Values.Resizing = Resizing.None;
            // Font button
            btnFont_Values = new Button_Drawing ( this, mover,
                new RectangleF(btnClr_Values.Right + spaceHere.HorMin, top, nBtnSize, nBtnSize),
                new Delegate_DrawInRect( Auxi_Drawing.ButtonTop_Letters) ) ;
            btnFont_Values.Resizing = Resizing.None;
            // Format goes one inter-frame space under the swap button, 100 pixels wide and as tall
            // as the square buttons.
            btnFormat = new Button_Text ( this, mover,
                new RectangleF ( btnSwapValues_LeftRight.Left, btnSwapValues_LeftRight.Bottom + spaceHere.Ver_betweenFrames, 100, nBtnSize ),
                "Format", fntSelected );
            // group with inner elements
            GroupParameters param = new GroupParameters ( this, fntTitleDefault ) ;
            param.TitleAlignmentCoef = 0.5 ;
            // Created last, because its bounds delegate ElemsArea_groupValues reads the inner
            // groups and buttons built above.
            groupValues = new Group_ArbitraryElements(
                this, mover, ptLT, param, "Values",
                new Delegate_Bounds (ElemsArea_groupValues),
                new Delegate_Draw(DrawElems_groupValues),
                new Delegate_Move(SynchroMove_groupValues),
                new Delegate_IntoMover (IntoMover_groupValues));
        }

        /// <summary>
        /// Show check at the top, textLT under the check's box and the Adjust-to-grid check under
        /// the text box, all aligned on the right edge of the Show check's box; the text box also
        /// gets fntSelected and its designer size back.
        /// </summary>
        private void DefaultView_groupLeftValue(PointF ptLT)
        {
            Spaces spaceHere = new Spaces ( this, fntSelected ) ;
            checkShow_LeftValue = new CheckBox_GR(this, mover,
                new PointF(ptLT.X + 10, ptLT.Y + 10), "Show", fntSelected);
            float leftChecksPressLoc = checkShow_LeftValue.MainElementArea.Right ;
            textLT.Font = fntSelected ;
            textLT.Bounds = new Rectangle ( Point.Round(
                new PointF ( leftChecksPressLoc, checkShow_LeftValue.Bottom + spaceHere.VerMin ) ),
                sizeValueLT_default ) ;
            // Resizing.WE lets the mouse change only the width of textLT.
            scLeftValue = new Control_Solitary ( this, mover, textLT, Resizing.WE ) ;
            checkAdjustToGrid_LeftValue = new CheckBox_GR(this, mover,
                new PointF(leftChecksPressLoc, scLeftValue.Bottom +
                    spaceHere.VerMin + checkShow_LeftValue.Prominence),  "Adjust to grid", fntSelected);
        
            //
            groupLeftValue = new Group_ArbitraryElements(
                this, mover, ptLT, new GroupParameters(this, fntInnerTitle), "Left",
                new Delegate_Bounds(ElemsArea_groupLeftValue),
                new Delegate_Draw(DrawElems_groupLeftValue),
                new Delegate_Move(SynchroMove_groupLeftValue),
                new Delegate_IntoMover(IntoMover_groupLeftValue));
        }

        /// <summary>
        /// Mirrors DefaultView_groupLeftValue for textRB; besides the title text, only the title
        /// alignment differs, with TitleAlignmentCoef set to 1.
        /// </summary>
        private void DefaultView_groupRightValue(PointF ptLT)
        {
            Spaces spaceHere = new Spaces ( this, fntSelected ) ;
            checkShow_RightValue = new CheckBox_GR(this, mover,
                new PointF(ptLT.X + 10, ptLT.Y + 10), "Show", fntSelected);
            float leftChecksPressLoc = checkShow_RightValue.MainElementArea.Right ;
            textRB.Font = fntSelected ;
            textRB.Bounds = new Rectangle ( Point.Round(
                new PointF ( leftChecksPressLoc, checkShow_RightValue.Bottom + spaceHere.VerMin ) ),
                sizeValueRB_default ) ;
            scRightValue = new Control_Solitary ( this, mover, textRB, Resizing.WE ) ;
            checkAdjustToGrid_RightValue = new CheckBox_GR(this, mover,
                new PointF(leftChecksPressLoc, scRightValue.Bottom +
                    spaceHere.VerMin + checkShow_RightValue.Prominence), "Adjust to grid", fntSelected);
            //
            GroupParameters param = new GroupParameters ( this, fntInnerTitle ) ;
            param.TitleAlignmentCoef = 1 ;
            groupRightValue = new Group_ArbitraryElements(
                this, mover, ptLT, param,
                "Right",
                new Delegate_Bounds(ElemsArea_groupRightValue),
                new Delegate_Draw(DrawElems_groupRightValue),
                new Delegate_Move(SynchroMove_groupRightValue),
                new Delegate_IntoMover(IntoMover_groupRightValue));
        }

        /// <summary>
        /// Show check, then the two radio buttons in a dash-dot framed group under the check's box,
        /// textStep to the right of the radio group, and numInnerValues under textStep.
        /// </summary>
        private void DefaultView_groupInnerValues(PointF ptLT)
        {
            Spaces spaceHere = new Spaces ( this, fntSelected ) ;
            checkShow_InnerValues = new CheckBox_GR(this, mover, new PointF(
            ptLT.X + 10, ptLT.Y + 10), "Show", fntSelected);
            // radiobuttons
            List<RadioButton_GR> listRadios = new List<RadioButton_GR>();
            // The radio buttons get a provisional point (100, 100); the Group_RadioButtons call
            // below receives the point under the Show check where the group belongs.
            float leftChecksPressLoc = 100 ;
            RadioButton_GR radio1 = new RadioButton_GR(this, mover,
                new PointF(leftChecksPressLoc, 100), "Set by step", fntSelected);
            RadioButton_GR radio2 = new RadioButton_GR(this, mover,
                new PointF(leftChecksPressLoc, radio1.CircleCenter.Y + spaceHere.VerMin + radio1.Height), "Set by number", fntSelected);
            listRadios.Add(radio1);
            listRadios.Add(radio2);
            Pen frmPen = new Pen ( Color.DarkGray ) ;
            frmPen.DashStyle = DashStyle.DashDot ;
            GroupGeneralParams gen = new GroupGeneralParams ( this ) ;
            gen.FramePen = frmPen ;
            gen.FrameSpaces = GroupGeneralParams.MinimumFrameSpaces ;
            //
            groupRadios = new Group_RadioButtons(this, mover,
                new PointF(checkShow_InnerValues.MainElementArea.Right, checkShow_InnerValues.Bottom+ spaceHere.VerMin),
                gen, null, listRadios, 0);
            textStep.Font = fntSelected ;
            textStep.Bounds = new Rectangle ( Point.Round(
                new PointF ( groupRadios.Right + spaceHere.HorMin, groupRadios.Top ) ),
                sizeStep_default ) ;
            scGridStep = new Control_Solitary ( this, mover, textStep, Resizing.WE ) ;
            
            // Placed 8 pixels right of the left edge of textStep and one minimal space below it,
            // with its slider drawn as a lime strip.
            numInnerValues = new NumericUpDown_GR ( this, mover,
                new RectangleF ( textStep.Left + 8, textStep.Bottom + spaceHere.VerMin, 50, 20 ),
                fntSelected, 2, 20, 5, 1 ) ;
            numInnerValues.SliderShape = NumericSliderShape.Strip ;
            numInnerValues.SliderColor = Color.Lime ;
            groupInnerValues = new Group_ArbitraryElements(
                this, mover, ptLT, new GroupParameters(this, fntInnerTitle), "Inner",
                new Delegate_Bounds(ElemsArea_groupInnerValues),
                new Delegate_Draw(DrawElems_groupInnerValues),
                new Delegate_Move(SynchroMove_groupInnerValues),
                new Delegate_IntoMover(IntoMover_groupInnerValues));
        }

        /// <summary>
        /// Three checks stacked one check height plus VerMin apart, the color and flip buttons in a
        /// column one button width right of the widest check, and three numeric boxes under
        /// whichever of the check stack and the button column ends lower.
        /// </summary>
        private void DefaultView_groupLines(PointF ptLT)
        {
            Spaces spaceHere = new Spaces ( this, fntSelected ) ;
            float dxLeft = ptLT.X + 20;
            checkMainLine = new CheckBox_GR ( this, mover, 
                new PointF ( dxLeft, ptLT.Y + 20 ), "Main line", fntSelected );    
            //
            float lineStep = checkMainLine.Height + spaceHere.VerMin ;
            checkInnerTicks = new CheckBox_GR ( this, mover, 
                new PointF ( dxLeft, checkMainLine.Location.Y + lineStep ), "Inner ticks", fntSelected );    
            //
            checkEndTicks = new CheckBox_GR ( this, mover, 
                new PointF ( dxLeft, checkInnerTicks.Location.Y + lineStep), "End ticks", fntSelected );    
            //
            float dxRight = Math.Max ( Math.Max ( checkMainLine.Right,
                checkInnerTicks.Right), checkEndTicks.Right ) + nBtnSize ;
            btnClr_Lines = new Button_Drawing ( this, mover,
                new RectangleF ( dxRight, checkMainLine.Top, nBtnSize, nBtnSize ),
                new Delegate_DrawInRect( Auxi_Drawing.ButtonTop_Rainbow) ) ;
            btnClr_Lines.Resizing = Resizing.None ;
            //
            btnFlipTicks_Ver = new Button_Drawing ( this, mover,
                new RectangleF ( dxRight, btnClr_Lines.Bottom + spaceHere.VerMin, nBtnSize, nBtnSize ),
                new Delegate_DrawInRect ( DrawFlipTicks_Ver_onBtn) ) ;
            btnFlipTicks_Ver.Resizing = Resizing.None ;
            // number boxes
            float dxNumBoxes = 50 ;
            // The range comes from Scale_Numbers.MinTicksLength and MaxTicksLength; the starting
            // value here is replaced by FillGroupLines when UpdateViewByScale runs.
            numLength_Ticks = new NumericUpDown_GR ( this, mover,
                new RectangleF ( dxLeft, Math.Max ( checkEndTicks.Bottom, btnFlipTicks_Ver.Bottom )
                    + spaceHere.Ver_betweenFrames, dxNumBoxes, 20 ), fntSelected, Scale_Numbers.MinTicksLength,
                Scale_Numbers.MaxTicksLength, 10, 1, "Length (ticks)" ) ;
            numLength_Ticks.SliderColor = Color.LightCyan ;
            numLength_Ticks.Comment.Rotatable = false ;
            // Starts at half the tick value with a maximum one below the tick maximum;
            // SubticksRegulationByTicks then tightens the maximum to the tick value minus one,
            // capped at nMaxAllowedSubticks.
            numLength_Subticks = new NumericUpDown_GR ( this, mover,
                new RectangleF ( dxLeft, numLength_Ticks.Bottom + spaceHere.VerMin, dxNumBoxes, 20 ), fntSelected,
                Scale_Numbers.MinSubTicksLength, numLength_Ticks.Maximum - 1,
                numLength_Ticks.Value / 2, 1, "Length (subticks)" ) ;
            numLength_Subticks.SliderColor = Color.LightPink ;
            numLength_Subticks.Comment.Rotatable = false ;
            SubticksRegulationByTicks () ;
            numSubIntervals = new NumericUpDown_GR ( this, mover,
                new RectangleF ( dxLeft, numLength_Subticks.Bottom + spaceHere.VerMin, dxNumBoxes, 20 ), fntSelected,
                Scale_Numbers.MinSubIntervals, Scale_Numbers.MaxSubIntervals,
                2, 1, "Subintervals" ) ;
            numSubIntervals.SliderColor = Color.LightBlue ;
            numSubIntervals.Comment.Rotatable = false ;
            //
            GroupParameters param = new GroupParameters ( this, fntTitleDefault ) ;
            param.TitleAlignmentCoef = 0.5 ;
            // Built after its elements because its delegates read them.
            groupLines = new Group_ArbitraryElements(
                this, mover, ptLT, param, "Lines",
                new Delegate_Bounds ( ElemsArea_groupLines ),
                new Delegate_Draw(DrawElems_groupLines),
                new Delegate_Move(SynchroMove_groupLines),
                new Delegate_IntoMover(IntoMover_groupLines));
        }
        #endregion

        #region view & update group functions 2

        #region group LeftValue
        /// <summary>
        /// Hidden check boxes are left out, so the frame shrinks around what stays visible; the
        /// text box wrapper is always counted, which keeps the result from being empty.
        /// </summary>
        private RectangleF ElemsArea_groupLeftValue ()
        {
            RectangleF ret = scLeftValue.RectAround ;
            if ( checkShow_LeftValue.Visible ) {
                ret = RectangleF.Union ( ret, checkShow_LeftValue.RectAround  ) ;
            }
            if ( checkAdjustToGrid_LeftValue.Visible ) {
                ret = RectangleF.Union ( ret, checkAdjustToGrid_LeftValue.RectAround ) ;
            }
            return ret ;
        }

        private void DrawElems_groupLeftValue ( Graphics grfx )
        {
            checkShow_LeftValue.Draw( grfx);
            checkAdjustToGrid_LeftValue.Draw(grfx);
        }

        /// <summary>
        /// Moves every element, hidden ones included, so a hidden check reappears in its place
        /// relative to the group when it is unveiled.
        /// </summary>
        private void SynchroMove_groupLeftValue ( int dx, int dy )
        {
            checkShow_LeftValue.Move(dx, dy);
            scLeftValue.Move ( dx, dy ) ;
            checkAdjustToGrid_LeftValue.Move(dx, dy);
        }

        /// <summary>
        /// Registers the group and its visible elements at the same index; hidden checks are not
        /// registered, so the Mover can't catch them. It is reached from IntoMover_groupValues
        /// through groupLeftValue.IntoMover.
        /// </summary>
        private void IntoMover_groupLeftValue ( Mover mv, int iPos )
        {
            mv.Insert( iPos, groupLeftValue ) ;
            if ( checkShow_LeftValue.Visible ) {
                checkShow_LeftValue.IntoMover ( mv, iPos ) ;
            }
            if ( checkAdjustToGrid_LeftValue.Visible ) {
                checkAdjustToGrid_LeftValue.IntoMover ( mv, iPos ) ;
            }
            scLeftValue.IntoMover ( mv, iPos ) ;
        }
        #endregion

        #region group InnerValues
        /// <summary>
        /// Only the Show check can be hidden in this group; the radio group, the textStep wrapper
        /// and the numeric box are always part of the frame.
        /// </summary>
        private RectangleF ElemsArea_groupInnerValues ()
        {
            RectangleF ret = groupRadios.RectAround ;
            ret = RectangleF.Union ( ret, scGridStep.RectAround ) ;
            ret = RectangleF.Union ( ret, numInnerValues.RectAround ) ;
            if ( checkShow_InnerValues.Visible ) {
                ret = RectangleF.Union ( ret, checkShow_InnerValues.RectAround ) ;
            }
            return ret ;
        }

        private void DrawElems_groupInnerValues ( Graphics grfx )
        {
            checkShow_InnerValues.Draw ( grfx) ;
            groupRadios.Draw ( grfx ) ;
            numInnerValues.Draw ( grfx ) ;
        }

        private void SynchroMove_groupInnerValues ( int dx, int dy )
        {
            checkShow_InnerValues.Move ( dx, dy ) ;
            groupRadios.Move ( dx, dy ) ;
            numInnerValues.Move ( dx, dy ) ;
            scGridStep.Move ( dx, dy ) ;
        }

        /// <summary>
        /// numInnerValues is registered whatever its Visible state; Opening_menuOnNumeric disables
        /// Hide for it, so through the menus it stays visible.
        /// </summary>
        private void IntoMover_groupInnerValues ( Mover mv, int iPos )
        {
            mv.Insert( iPos, groupInnerValues ) ;
            if ( checkShow_InnerValues.Visible ) {
                checkShow_InnerValues.IntoMover(mv, iPos);
            }
            groupRadios.IntoMover ( mv, iPos ) ;
            numInnerValues.IntoMover ( mv, iPos ) ;
            scGridStep.IntoMover ( mv, iPos ) ;
        }
        #endregion

        #region group RightValue
        /// <summary>
        /// Same rule as the left group: hidden checks are left out and the textRB wrapper is always
        /// counted.
        /// </summary>
        private RectangleF ElemsArea_groupRightValue ()
        {
            RectangleF ret = scRightValue.RectAround ;
            if ( checkShow_RightValue.Visible ) {
                ret = RectangleF.Union ( ret, checkShow_RightValue.RectAround ) ;
            }
            if ( checkAdjustToGrid_RightValue.Visible ) {
                ret = RectangleF.Union ( ret, checkAdjustToGrid_RightValue.RectAround ) ;
            }
            return ret ;
        }

        private void DrawElems_groupRightValue ( Graphics grfx )
        {
            checkShow_RightValue.Draw(grfx);
            checkAdjustToGrid_RightValue.Draw( grfx);
        }

        private void SynchroMove_groupRightValue ( int dx, int dy )
        {
            checkShow_RightValue.Move(dx, dy);
            scRightValue.Move(dx, dy);
            checkAdjustToGrid_RightValue.Move(dx, dy);
        }

        private void IntoMover_groupRightValue ( Mover mv, int iPos )
        {
            mv.Insert( iPos, groupRightValue ) ;
            if ( checkShow_RightValue.Visible ) {
                checkShow_RightValue.IntoMover ( mv, iPos ) ;
            }
            if ( checkAdjustToGrid_RightValue.Visible ) {
                checkAdjustToGrid_RightValue.IntoMover ( mv, iPos ) ;
            }
            scRightValue.IntoMover ( mv, iPos ) ;
        }
        #endregion

        /// <summary>
        /// Draws two filled triangles pointing outward, joined by a bar. For a 30 x 30 rectangle at
        /// the origin the tips are at x = 2 and 28, the triangle bases at x = 10 and 20 from y =
        /// 7.5 to 22.5, and the bar runs from x = 9 to 21 between y = 14 and 17 around the center
        /// line y = 15.
        /// </summary>
        public void DrawSwapValuesLR_onBtn ( Graphics grfx, RectangleF rc )
        {
            float left = rc.Left + 2;
            float left2 = rc.Left + rc.Width / 3;
            float right = rc.Right - rc.Width / 3;
            float right2 = rc.Right - 2;
            float top = rc.Top + rc.Height / 4;
            float cy = ( rc.Top + rc.Bottom ) / 2 ;
            float bottom = rc.Bottom - rc.Height / 4 ;
            grfx.FillPolygon ( brushOnBtns , new PointF [] {
                new PointF(left, cy),
                new PointF(left2, top), 
                new PointF(left2, bottom)} ) ;
            grfx.FillPolygon ( brushOnBtns, new PointF [] {
                new PointF(right2, cy),
                new PointF(right, bottom),
                new PointF(right, top) } ) ;
            grfx.FillRectangle ( brushOnBtns, RectangleF.FromLTRB(
                left2 - 1, cy - 1, right + 1, cy + 2 ) ) ;
        }
        #region view & update group Values

        /// <summary>
        /// Unites the three inner groups and the color and font buttons, which are always counted,
        /// with the swap and Format buttons only while they are visible; these two buttons are the
        /// only parts of Values that its menus can hide.
        /// </summary>
        private RectangleF ElemsArea_groupValues()
        {
            RectangleF retArea = groupLeftValue.RectAround;
            retArea = RectangleF.Union(retArea, groupInnerValues.RectAround);
            retArea = RectangleF.Union(retArea, groupRightValue.RectAround);
            retArea = RectangleF.Union(retArea, btnClr_Values.RectAround);
            retArea = RectangleF.Union(retArea, btnFont_Values.RectAround);
            if (btnSwapValues_LeftRight.Visible)
            {
                retArea = RectangleF.Union(retArea, btnSwapValues_LeftRight.RectAround);
            }
            if (btnFormat.Visible)
            {
                retArea = RectangleF.Union(retArea, btnFormat.RectAround);
            }
            return retArea;
        }

        /// <summary>
        /// The buttons are drawn before the three inner groups, which draw their own elements.
        /// </summary>
        private void DrawElems_groupValues(Graphics grfx)
        {
            btnSwapValues_LeftRight.Draw(grfx);
            btnClr_Values.Draw(grfx);
            btnFont_Values.Draw(grfx);
            btnFormat.Draw(grfx);
            //
            groupLeftValue.Draw(grfx);
            groupInnerValues.Draw(grfx);
            groupRightValue.Draw(grfx);
        }

        private void SynchroMove_groupValues(int dx, int dy)
        {
            btnSwapValues_LeftRight.Move(dx, dy);
            btnClr_Values.Move(dx, dy);
            btnFont_Values.Move(dx, dy);
            btnFormat.Move(dx, dy);
            //
            groupLeftValue.Move(dx, dy);
            groupInnerValues.Move(dx, dy);
            groupRightValue.Move(dx, dy);
        }

        /// <summary>
        /// Registers Values, then its visible buttons and the three inner groups with their
        /// elements, all at iPos.
        /// </summary>
        private void IntoMover_groupValues(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupValues);
            if (btnSwapValues_LeftRight.Visible)
            {
                btnSwapValues_LeftRight.IntoMover(mv, iPos);
            }
            btnClr_Values.IntoMover(mv, iPos);
            btnFont_Values.IntoMover(mv, iPos);
            if (btnFormat.Visible)
            {
                btnFormat.IntoMover(mv, iPos);
            }
            //
            groupLeftValue.IntoMover(mv, iPos);
            groupInnerValues.IntoMover(mv, iPos);
            groupRightValue.IntoMover(mv, iPos);
        }

        /// <summary>
        /// Draws a vertical double-headed arrow at three quarters of the width and, left of it, a
        /// horizontal line with two short upward ticks. For a 30 x 30 rectangle at the origin the
        /// arrow runs at x = 22.5 from y = 5 to 25 with heads 4 pixels deep, the line from x = 3 to
        /// 17.5 at y = 15, and the ticks stand at about x = 7.8 and 12.7, each 5 pixels high.
        /// </summary>
        public void DrawFlipTicks_Ver_onBtn ( Graphics grfx, RectangleF rc )
        {
            float right = rc.Left + rc.Width * 3 / 4 ;
            float left = right - 4 ;
            float left2 = right + 4 ;
            float top = rc.Top + 4 ;
            float top2 = top + 4 ;
            float bottom = rc.Bottom - 4 ;
            float bottom2 = bottom - 4 ;
            grfx.FillPolygon ( brushOnBtns , new PointF [] {
                new PointF(left2+1, top2),
                new PointF(right, top-1), 
                new PointF(left-1, top2)} ) ;
            grfx.FillPolygon ( brushOnBtns, new PointF [] {
                new PointF(left, bottom2),
                new PointF(right, bottom),
                new PointF(left2, bottom2) } ) ;
            grfx.DrawLine ( penOnBtns_2, right, top + 1, right, bottom - 1 ) ;
            float left3, right3, cy, midx ;
            left3 = rc.Left + 3 ;
            right3 = right - 5 ;
            cy = ( rc.Top + rc.Bottom ) / 2 ;
            grfx.DrawLine ( penOnBtns_2, left3, cy, right3, cy ) ;
            midx = left3 + ( right3 - left3 ) / 3 ;
            grfx.DrawLine ( penOnBtns_1, midx, cy, midx, cy - 5 ) ;
            midx = right3 - ( right3 - left3 ) / 3 ;
            grfx.DrawLine ( penOnBtns_1, midx, cy, midx, cy - 5 ) ;
        }

        #region Group Lines
        /// <summary>
        /// Both buttons are always counted, each check and numeric box only while visible; since
        /// the Hide commands can hide all six, the two buttons are the least the frame surrounds.
        /// </summary>
        private RectangleF ElemsArea_groupLines()
        {
            RectangleF retArea = btnClr_Lines.RectAround ;
            retArea = RectangleF.Union(retArea, btnFlipTicks_Ver.RectAround);
            if (checkMainLine.Visible)
            {
                retArea = RectangleF.Union(retArea, checkMainLine.RectAround);
            }
            if (checkInnerTicks.Visible)
            {
                retArea = RectangleF.Union(retArea, checkInnerTicks.RectAround);
            }
            if ( checkEndTicks.Visible ) {
                retArea = RectangleF.Union ( retArea, checkEndTicks.RectAround ) ;
            }
            if ( numLength_Ticks.Visible ) {
                retArea = RectangleF.Union ( retArea, numLength_Ticks.RectAround ) ;
            }
            if ( numLength_Subticks.Visible ) {
                retArea = RectangleF.Union ( retArea, numLength_Subticks.RectAround ) ;
            }
            if ( numSubIntervals.Visible ) {
                retArea = RectangleF.Union ( retArea, numSubIntervals.RectAround ) ;
            }
            return retArea;
        }

        private void DrawElems_groupLines(Graphics grfx)
        {
            checkMainLine.Draw(grfx);
            checkInnerTicks.Draw(grfx);
            checkEndTicks.Draw(grfx);
            numLength_Ticks.Draw(grfx);
            numLength_Subticks.Draw(grfx);
            numSubIntervals.Draw(grfx);
            btnClr_Lines.Draw(grfx);
            btnFlipTicks_Ver.Draw(grfx);
        }

        private void SynchroMove_groupLines(int dx, int dy)
        {
            checkMainLine.Move(dx, dy);
            checkInnerTicks.Move ( dx, dy);
            checkEndTicks.Move ( dx, dy  ) ;
            numLength_Ticks.Move ( dx, dy ) ;
            numLength_Subticks.Move ( dx, dy ) ;
            numSubIntervals.Move ( dx, dy ) ;
            btnClr_Lines.Move(dx, dy);
            btnFlipTicks_Ver.Move(dx, dy);
        }

        /// <summary>
        /// Registers only the visible checks and numeric boxes, and both buttons always.
        /// </summary>
        private void IntoMover_groupLines(Mover mv, int iPos)
        {
            mv.Insert(iPos, groupLines);
            if (checkMainLine.Visible)
            {
                checkMainLine.IntoMover(mv, iPos);
            }
            if (checkInnerTicks.Visible)
            {
                checkInnerTicks.IntoMover(mv, iPos);
            }
            if ( checkEndTicks.Visible ) {
                checkEndTicks.IntoMover ( mv, iPos ) ;
            }
            if ( numLength_Ticks.Visible ) {
                numLength_Ticks.IntoMover ( mv, iPos ) ;
            }
            if ( numLength_Subticks.Visible ) {
                numLength_Subticks.IntoMover ( mv, iPos ) ;
            }
            if ( numSubIntervals.Visible ) {
                numSubIntervals.IntoMover ( mv, iPos ) ;
            }
            btnClr_Lines.IntoMover ( mv, iPos ) ;
            btnFlipTicks_Ver.IntoMover ( mv, iPos ) ;
        }
        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Rebuilds the Mover's list from scratch after any change of visibility, movability or
        /// element objects. The objects are inserted at index 0 in the same order OnPaint draws
        /// them, with groupValues inserted last as it is drawn last.
        /// </summary>
        private void RenewMover()
        {
            mover.Clear();
            info.IntoMover(mover, 0);
            btnLogo.IntoMover ( mover, 0 ) ;
            positioningSample.IntoMover(mover, 0);
            //
            groupLines.IntoMover(mover, 0);
            groupValues.IntoMover(mover, 0);
            //
            if (bAfterInit)
            {
                // Skipped during OnLoad, where bAfterInit is still false.
                Invalidate();
            }
        }
        
        /// <summary>
        /// Draws info, logo and SAMPLE, then the groups Lines and Values; the inner groups are
        /// drawn from DrawElems_groupValues.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;
            info.Draw ( grfx ) ;
            btnLogo.Draw ( grfx ) ;
            positioningSample.Draw ( grfx );
            //
            groupLines.Draw(grfx);
            groupValues.Draw(grfx);
        }

        /// <summary>
        /// ImmutableParams is a set of flags; each flag present disables its controls, for example
        /// Immutable.ValueLT disables textLT and the left Adjust-to-grid check.
        /// </summary>
        private void ViewByImmutableParams()
        {
            if ( ( scaleSrc.ImmutableParams & Immutable.ValueLT ) != 0 ) {
                textLT.Enabled = false ;
                checkAdjustToGrid_LeftValue.Enabled = false ;
            }
            if ( ( scaleSrc.ImmutableParams & Immutable.ValueRB ) != 0 ) {
                textRB.Enabled = false ;
                checkAdjustToGrid_RightValue.Enabled = false ;
            }
            if ( ( scaleSrc.ImmutableParams & Immutable.ValuesSwap ) != 0 ) {
                btnSwapValues_LeftRight.Enabled = false ;
            }
        }

        /// <summary>
        /// Copies the line settings; SubticksRegulationByTicks runs after the tick length is set,
        /// so the subticks limit matches the loaded tick value.
        /// </summary>
        private void FillGroupLines ()
        {
            checkMainLine.Checked = scaleSrc.ShowLine ;
            checkInnerTicks.Checked = scaleSrc.ShowInnerTicks ;
            checkEndTicks.Checked = scaleSrc.ShowEndTicks ;
            numLength_Ticks.Value = scaleSrc.TicksLength ;
            numLength_Subticks.Value = scaleSrc.SubTicksLength ;
            numSubIntervals.Value = scaleSrc.SubIntervals ;
            SubticksRegulationByTicks () ;
        }

        /// <summary>
        /// Formats both end values and the step with the scale's ValuesFormat; it is rerun after a
        /// step, adjust or line-count change so every linked field shows what the scale now holds.
        /// </summary>
        private void ShowPhysParams ()
        {
            textLT.Text = scaleSrc.ValueLT.ToString ( scaleSrc.ValuesFormat ) ;
            textRB.Text = scaleSrc.ValueRB.ToString ( scaleSrc.ValuesFormat ) ;
            textStep.Text = scaleSrc.GridStep.ToString ( scaleSrc.ValuesFormat ) ;
            numInnerValues.Value = scaleSrc.MinGridLines ;
            checkAdjustToGrid_LeftValue.Checked = scaleSrc.AdjustLT ;
            checkAdjustToGrid_RightValue.Checked = scaleSrc.AdjustRB ;
        }

        /// <summary>
        /// With selection 0 only textStep is enabled, with selection 1 only numInnerValues.
        /// </summary>
        private void EnableStatus_byGridOrigin ()
        {
            textStep.Enabled = groupRadios.SelectedButton == 0 ;
            numInnerValues.Enabled = groupRadios.SelectedButton == 1 ;
        }

        /// <summary>
        /// Enabled while at least one of main line, inner ticks or end ticks is checked.
        /// </summary>
        private void EnableStatus_btnClr_Lines ()
        {
            btnClr_Lines.Enabled =
                checkMainLine.Checked || checkInnerTicks.Checked || checkEndTicks.Checked ;
        }

        private void EnableStatus_btnFlipTicks ()
        {
            btnFlipTicks_Ver.Enabled = checkInnerTicks.Checked || checkEndTicks.Checked ;
        }

        /// <summary>
        /// Counts the six Show and line checks, not the two adjust checks. With exactly one
        /// checked, that one is disabled, so the last visible part of the scale can't be switched
        /// off; otherwise all six are enabled. Example: only Main line checked gives a count of 1
        /// and disables checkMainLine; checking Inner ticks raises the count to 2 and enables it
        /// again.
        /// </summary>
        private void EnableStatus_SixCheckers ()
        {
            int nNumChecked = 0 ;
            if ( checkShow_LeftValue.Checked ) {
                nNumChecked ++ ;
            }
            if ( checkShow_InnerValues.Checked ) {
                nNumChecked ++ ;
            }
            if ( checkShow_RightValue.Checked ) {
                nNumChecked ++ ;
            }
            if ( checkMainLine.Checked ) {
                nNumChecked ++ ;
            }
            if ( checkInnerTicks.Checked ) {
                nNumChecked ++ ;
            }
            if ( checkEndTicks.Checked ) {
                nNumChecked ++ ;
            }
            if ( nNumChecked == 1 ) {
                // forbid to uncheck single visible element
                if ( checkShow_LeftValue.Checked ) {
                    checkShow_LeftValue.Enabled = false ;
                }
                if ( checkShow_InnerValues.Checked ) {
                    checkShow_InnerValues.Enabled = false ;
                }
                if ( checkShow_RightValue.Checked ) {
                    checkShow_RightValue.Enabled = false ;
                }
                if ( checkMainLine.Checked ) {
                    checkMainLine.Enabled = false ;
                }
                if ( checkInnerTicks.Checked ) {
                    checkInnerTicks.Enabled = false ;
                }
                if ( checkEndTicks.Checked ) {
                    checkEndTicks.Enabled = false ;
                }
            } else {
                checkShow_LeftValue.Enabled = true ;
                checkShow_InnerValues.Enabled = true ;
                checkShow_RightValue.Enabled = true ;
                checkMainLine.Enabled = true ;
                checkInnerTicks.Enabled = true ;
                checkEndTicks.Enabled = true ;
            }
        }

        /// <summary>
        /// Ties the subticks box to the tick length: with ticks 10, nMax is 9, the maximum becomes
        /// Math.Min(9, 16) = 9 and a subticks value of 12 drops to 9; with ticks 30 the maximum is
        /// capped at 16.
        /// </summary>
        private void SubticksRegulationByTicks ()
        {
            int nMax = numLength_Ticks.Value - 1 ;
            numLength_Subticks.Maximum = Math.Min ( nMax, nMaxAllowedSubticks ) ;
            numLength_Subticks.Value = Math.Min ( numLength_Subticks.Value, nMax ) ;
        }

        #region keypress

        /// <summary>
        /// Acts only on Enter. A parsed value equal to the right end is refused with a message, any
        /// other goes into scaleSrc. In every case the box is then rewritten from scaleSrc.ValueLT,
        /// so a refused or unparsable entry is replaced by the value the scale holds.
        /// </summary>
        private void KeyPress_textLT(object sender, KeyPressEventArgs e)
        {
            TextBox ptb = (TextBox)sender;
            if (e.KeyChar == '\r')
            {
                double nVal;
                if (Auxi_Convert.GetDouble(ptb.Text, "Left value", out nVal, true))
                {
                    if (nVal != scaleSrc.ValueRB)
                    {
                        scaleSrc.ValueLT = nVal;
                        UpdateSourceForm();
                    }
                    else
                    {
                        MessageBox.Show("Values on two ends must be different", "New range",
                             MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                ptb.Text = scaleSrc.ValueLT.ToString(scaleSrc.ValuesFormat);
            }
        }

        /// <summary>
        /// Mirror of KeyPress_textLT for the right end, checked against ValueLT.
        /// </summary>
        private void KeyPress_textRB(object sender, KeyPressEventArgs e)
        {
            TextBox ptb = (TextBox)sender;
            if (e.KeyChar == '\r')
            {
                double nVal;
                if (Auxi_Convert.GetDouble(ptb.Text, "Right value", out nVal, true))
                {
                    if (nVal != scaleSrc.ValueLT)
                    {
                        scaleSrc.ValueRB = nVal;
                        UpdateSourceForm();
                    }
                    else
                    {
                        MessageBox.Show("Values on two ends must be different", "New range",
                             MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                ptb.Text = scaleSrc.ValueRB.ToString(scaleSrc.ValuesFormat);
            }
        }

        /// <summary>
        /// Accepts only positive steps and refuses zero or negative ones with a message. After a
        /// change ShowPhysParams rewrites all linked fields from the scale, not just the step box.
        /// </summary>
        private void KeyPress_Step(object sender, KeyPressEventArgs e)
        {
            TextBox ptb = (TextBox)sender;
            if (e.KeyChar == '\r')
            {
                double nVal;
                if (Auxi_Convert.GetDouble(ptb.Text, "Step value", out nVal, true))
                {
                    if (nVal > 0)
                    {
                        scaleSrc.GridStep = nVal;
                        ShowPhysParams ();
                        UpdateSourceForm();
                    }
                    else
                    {
                        MessageBox.Show("Grid step must be > 0", "Wrong value",
                             MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                ptb.Text = scaleSrc.GridStep.ToString(scaleSrc.ValuesFormat);
            }
        }


        #endregion    // keypress

        #region MouseActions

        /// <summary>
        /// Remembers the press point, asks the Mover for the object under the cursor, stores it in
        /// the matching xxxPressed field and calls its Press. OnMouseUp and the menu handlers read
        /// these fields later.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            ptMouse_Down = e.Location;
            if (mover.Catch(e.Location, e.Button))
            {
                GraphicalObject caughtSource = mover.CaughtSource;
                int nCaughtNode = mover.CaughtNode;
                if (caughtSource is Group_ArbitraryElements)
                {
                    groupPressed = caughtSource as Group_ArbitraryElements;
                    groupPressed.Press(e.Location, e.Button, nCaughtNode);
                }
                else if (caughtSource is Button_GR)
                {
                    btnPressed = (caughtSource as Button_GR);
                    btnPressed.Press(e.Location, e.Button, nCaughtNode );
                    Invalidate() ;
                }
                else if ( caughtSource is CheckBox_GR ) {
                    checkboxPressed = caughtSource as CheckBox_GR ;
                    checkboxPressed.Press(  e.Location, e.Button, nCaughtNode ) ;
                }
                else if ( caughtSource is NumericUpDown_GR ) {
                    numericPressed = caughtSource as NumericUpDown_GR ;
                    numericPressed.Press( e.Location, e.Button, nCaughtNode ) ;
                }
                else if ( caughtSource is RadioButton_GR ) {
                    radiobtnPressed = caughtSource as RadioButton_GR ;
                    radiobtnPressed.Press( e.Location, e.Button, nCaughtNode) ;
                }
                else if ( caughtSource is Group_RadioButtons ) {
                    // The radio group is pressed through the groupRadios field, the only
                    // Group_RadioButtons of the form.
                    groupRadios.Press( e.Location, e.Button, nCaughtNode) ;
                }
                else if ( caughtSource is Comment_ToRectangle ) {
                    cmntPressed = caughtSource as Comment_ToRectangle ;
                    cmntPressed.Press( e.Location, e.Button, nCaughtNode ) ;
                }
                else if ( caughtSource is Control_Solitary ) {
                    scPressed = caughtSource as Control_Solitary ;
                    scPressed.Press ( e.Location, e.Button, nCaughtNode ) ;
                }
                else if ( caughtSource is TextPositioning ) {
                    positioningSample.Press(  e.Location, e.Button, nCaughtNode ) ;
                    // A node number below the count of TextBasis names stands for one of the basis
                    // points, so pressing it sets that point as the text basis at once and sends
                    // the new positioning to the scale.
                    if ( nCaughtNode < Enum.GetNames ( typeof ( TextBasis ) ).Length ) {
                        // base text point center - direct setting
                        positioningSample.TextBasis = (TextBasis)nCaughtNode ;
                        scaleSrc.TextsPositioning ( positioningSample.AngleAnchorToBasis,
                            positioningSample.DistanceAnchorToBasis, positioningSample.TextBasis ) ;
                        UpdateSourceForm();
                        Invalidate () ;
                    }
                }
                else if ( caughtSource is Info_Resizable ) {
                    info.Press ( e.Location, e.Button, nCaughtNode ) ;
                }
            }
            // Cleared on every press, so that an assignment in OnMouseUp is a real change and
            // fires OnContextMenuChanged, which shows the menu.
            ContextMenuStrip = null ; // by default, valid before concrete impossible hit was found
        }

        /// <summary>
        /// A release within 3 pixels of the press counts as a click; farther means a drag, which
        /// only moves elements. Example: down at (100, 100) and up at (102, 102) gives about 2.83,
        /// a click, while up at (103, 102) gives about 3.61, a drag. Left clicks act on buttons,
        /// checks and radios; a left release on a numeric box's slider or arrows applies its value
        /// however far the mouse went; right clicks choose a context menu.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            ptMouse_Up = e.Location;
            double dPhysDist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
            int nCaughtNode, nMiddleNode;
            if (mover.Release(out nCaughtNode, out nMiddleNode))
            {
                GraphicalObject releasedSource = mover.ReleasedSource;
                // Every branch below identifies the element by comparing this ID with the IDs of
                // the form's fields.
                long nCaughtID = releasedSource.ID ;
                if (e.Button == MouseButtons.Left)
                {
                    #region actions on LEFT BUTTON RELEASE
                    // An action runs only for a release over the button body within click
                    // distance; Pressed is reset and the Mover rebuilt in every case.
                    if (releasedSource is Button_GR && btnPressed.Enabled )
                    {
                        // button is pressed
                        if ( nMiddleNode == Button_GR.Node_Body && dPhysDist <= 3 )
                        {
                            if ( nCaughtID == btnSwapValues_LeftRight.ID ) {
                                SwapValues () ;
                            }
                            else if ( nCaughtID == btnClr_Values.ID ){
                                ChangeNumbersColor () ;
                            }
                            else if ( nCaughtID == btnFont_Values.ID )
                            {
                                ChangeNumbersFont () ;
                            }
                            else if (nCaughtID == btnFormat.ID)
                            {
                                SelectNumbersFormat();
                            }
                            else if ( nCaughtID == btnClr_Lines.ID ) {
                                ChangeLinesColor () ;
                            }
                            else if (nCaughtID == btnFlipTicks_Ver.ID)
                            {
                                FlipTicks () ;
                            }
                            else if (nCaughtID == btnLogo.ID)
                            {
                                ShowAboutLibrary()  ;
                            }
                        }
                        btnPressed.Pressed = false;
                        RenewMover();
                    }
                    else if ( releasedSource is CheckBox_GR && checkboxPressed.Enabled
                        && dPhysDist <= 3 )
                    {
                        // check box pressed
                        checkboxPressed.Checked = ! checkboxPressed.Checked ;
                        // The check was toggled just above; each branch copies its new state into
                        // the matching scale property. The six Show and line checks then rerun
                        // EnableStatus_SixCheckers, while the two adjust checks rerun
                        // ShowPhysParams instead.
                        if ( nCaughtID == checkShow_LeftValue.ID ) {
                            scaleSrc.ShowNumLT = checkShow_LeftValue.Checked ;
                            UpdateSourceForm() ;
                            EnableStatus_SixCheckers () ;
                        }
                        else if ( nCaughtID == checkShow_InnerValues.ID ) {
                            scaleSrc.ShowNumInner = checkShow_InnerValues.Checked ;
                            UpdateSourceForm() ;
                            EnableStatus_SixCheckers () ;
                        }
                        else if ( nCaughtID == checkShow_RightValue.ID ) {
                            scaleSrc.ShowNumRB = checkShow_RightValue.Checked ;
                            UpdateSourceForm() ;
                            EnableStatus_SixCheckers () ;
                        }
                        else if ( nCaughtID == checkAdjustToGrid_LeftValue.ID ) {
                            scaleSrc.AdjustLT = checkAdjustToGrid_LeftValue.Checked ;
                            ShowPhysParams () ;
                            UpdateSourceForm() ;
                        }
                        else if ( nCaughtID == checkAdjustToGrid_RightValue.ID ) {
                            scaleSrc.AdjustRB = checkAdjustToGrid_RightValue.Checked ;
                            ShowPhysParams () ;
                            UpdateSourceForm() ;
                        }
                        else if ( nCaughtID == checkMainLine.ID ) {
                            scaleSrc.ShowLine = checkMainLine.Checked ;
                            UpdateSourceForm() ;
                            EnableStatus_SixCheckers () ;
                        }
                        else if ( nCaughtID == checkInnerTicks.ID ) {
                            scaleSrc.ShowInnerTicks = checkInnerTicks.Checked ;
                            UpdateSourceForm() ;
                            EnableStatus_SixCheckers () ;
                        }
                        else if ( nCaughtID == checkEndTicks.ID ) {
                            scaleSrc.ShowEndTicks = checkEndTicks.Checked ;
                            UpdateSourceForm() ;
                            EnableStatus_SixCheckers () ;
                        }
                        Invalidate () ;
                    }
                    else if (releasedSource is RadioButton_GR && dPhysDist <= 3 )
                    {
                        // radiobutton pressed
                        int nPos = groupRadios.ButtonSearch(nCaughtID);
                        // Index 0 is "Set by step" and maps to GridOrigin.ByStep. Index 1,
                        // "Set by number", maps to GridOrigin.ByMinLines. UpdateViewByScale uses
                        // the same mapping.
                        groupRadios.SelectButton ( nPos ) ;
                        scaleSrc.GridOrigin = nPos == 0 ? GridOrigin.ByStep
                            : GridOrigin.ByMinLines ;
                        EnableStatus_byGridOrigin () ;
                        UpdateSourceForm () ;
                        Invalidate () ;
                    }
                    else if ( releasedSource is NumericUpDown_GR && numericPressed.Enabled
                        && (nMiddleNode == NumericUpDown_GR.Node_Slider || nMiddleNode == NumericUpDown_GR.Node_ArrowUp ||
                        nMiddleNode == NumericUpDown_GR.Node_ArrowDown ) )
                    {
                        numericPressed.Release () ;
                        // changed values
                        if ( nCaughtID == numInnerValues.ID ) {
                            // ShowPhysParams rewrites the text boxes from the scale after the new
                            // count is stored.
                            scaleSrc.MinGridLines = numInnerValues.Value ;
                            ShowPhysParams () ;
                            UpdateSourceForm() ;
                        }
                        else if ( nCaughtID == numLength_Ticks.ID ) {
                            // The tick length is stored first, then the subticks box is regulated
                            // so its maximum follows the new tick length.
                            scaleSrc.TicksLength = numLength_Ticks.Value ;
                            SubticksRegulationByTicks () ;
                            UpdateSourceForm() ;
                        }
                        else if ( nCaughtID == numLength_Subticks.ID ) {
                            scaleSrc.SubTicksLength = numLength_Subticks.Value;
                            UpdateSourceForm();
                        }
                        else if ( nCaughtID == numSubIntervals.ID ) {
                            scaleSrc.SubIntervals = numSubIntervals.Value;
                            UpdateSourceForm();
                        }
                        Invalidate () ;
                    }
                #endregion
                }
                else if ( e.Button == MouseButtons.Right )
                {
                    #region ACTIONS ON RIGHT BUTTON RELEASE
                    // sample text
                    if ( releasedSource is TextPositioning ) {
                        // Right-dragging SAMPLE changes its angle in OnMouseMove; its Release runs
                        // before the click test, whatever the distance.
                        positioningSample.Release () ;
                    }
                    // Within click distance a menu is chosen by the type of the released element;
                    // the xxxPressed fields set in OnMouseDown tell the menu handlers which
                    // element it was.
                    if ( dPhysDist <= 3 ) {
                        if ( releasedSource is Button_GR )
                        {
                            if ( nCaughtID == btnFormat.ID )
                            {
                                ContextMenuStrip = menuOnBtnFormat;
                            }
                            else if ( nCaughtID == btnSwapValues_LeftRight.ID) 
                            {
                                ContextMenuStrip = menuOnBtnSwap ;
                            }
                        }
                        else if ( releasedSource is Group_ArbitraryElements ) 
                        {
                            ContextMenuStrip = menuOnGroupArbitrary ;
                        }
                        else if ( releasedSource is CheckBox_GR ) {
                            ContextMenuStrip = menuOnCheckBox ;
                        }
                        else if ( releasedSource is NumericUpDown_GR ) {
                            ContextMenuStrip = menuOnNumeric ;
                        }
                        else if ( releasedSource is Comment_ToRectangle ) {
                            ContextMenuStrip = menuOnComment ;
                        }
                        else if ( releasedSource is Info_Resizable ) {
                            ContextMenuStrip = menuOnInfo ;
                        }
                    }
                    #endregion
                }
            }
            else
            {
                // free area, else part of condition mover.Release()
                if ( e.Button == MouseButtons.Right && dPhysDist <= 3 )
                {
                    // A right click on empty space offers the form-wide Font and Default view
                    // commands.
                    ContextMenuStrip = menuOnEmpty ;
                }
            }
        }

        /// <summary>
        /// Raised after each change written into scaleSrc so subscribers can react; without
        /// subscribers nothing happens.
        /// </summary>
        private void UpdateSourceForm()
        {
            if (Changed != null)
            {
                Changed(this, new EventArgs());
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Nothing happens unless mover.Move reports true. Left-dragging SAMPLE updates the
            // scale's positioning, right-dragging it the text angle, and either raises Changed;
            // every such move ends with UpdateAllGroups so the frames follow moved elements.
            if ( mover.Move ( e.Location ) ) {
                //
                GraphicalObject caughtSource = mover.CaughtSource ;
                int nCaughtNode = mover.CaughtNode ;
                if ( caughtSource is TextPositioning ) {
                    if ( e.Button == MouseButtons.Left ) {
                        // change parameters of sample text
                        if ( nCaughtNode <= 9 ) {
                            scaleSrc.TextsPositioning ( positioningSample.AngleAnchorToBasis,
                                positioningSample.DistanceAnchorToBasis, positioningSample.TextBasis ) ;
                        }
                    }
                    else if ( e.Button == MouseButtons.Right ) {
                        // changed angle
                        scaleSrc.TextsAngle = positioningSample.Angle ;
                    }
                    UpdateSourceForm () ;
                }
                UpdateAllGroups () ;
                Invalidate () ;
            }
        }

        /// <summary>
        /// Order matters: groupRadios and the three inner groups are updated before groupValues,
        /// because ElemsArea_groupValues unites their RectAround values.
        /// </summary>
        private void UpdateAllGroups ()
        {
            groupRadios.Update();
            groupLeftValue.Update () ;
            groupInnerValues.Update () ;
            groupRightValue.Update () ;
            groupValues.Update () ;
            groupLines.Update () ;
        }

        #endregion

        #region ContextMenu actions

        /// <summary>
        /// Fires both when OnMouseUp assigns a menu and when OnMouseDown clears it; only a non-null
        /// menu is shown, at the press point, after open tuning forms are closed.
        /// </summary>
        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            if (ContextMenuStrip != null)
            {
                CloseTuningForms () ;
                ContextMenuStrip.Show ( PointToScreen ( ptMouse_Down ) ) ;
            }
        }

        /// <summary>
        /// Asks every element that has a tuning form to close it, so none stays open while a menu
        /// acts on the elements or after the form closes.
        /// </summary>
        private void CloseTuningForms ()
        {
            //
            info.CloseTuningForm () ;
            //
            checkShow_LeftValue.CloseTuningForm () ;
            checkAdjustToGrid_LeftValue.CloseTuningForm () ;
            // inner values
            checkShow_InnerValues.CloseTuningForm () ;
            numInnerValues.CloseTuningForm () ;
            //
            checkShow_RightValue.CloseTuningForm () ;
            checkAdjustToGrid_RightValue.CloseTuningForm () ;
            //
            btnFormat.CloseTuningForm () ;
            // primary group Lines
            checkMainLine.CloseTuningForm () ;
            checkInnerTicks.CloseTuningForm () ;
            checkEndTicks.CloseTuningForm () ;
            numLength_Ticks.CloseTuningForm () ;
            numLength_Subticks.CloseTuningForm () ;
            numSubIntervals.CloseTuningForm () ;
            // inner groups
            groupLeftValue.CloseTuningForm () ;
            groupInnerValues.CloseTuningForm () ;
            groupRightValue.CloseTuningForm () ;
            groupValues.CloseTuningForm () ;
            groupLines.CloseTuningForm();
        }

        // invoked when any of tuning forms closes
        // all dependencies between source object and concrete controls
        // were solved there.
        private void ParamsChanged(object sender, EventArgs ea)
        {
            // Passed as the callback to every Modify call in the menu handlers; all group frames
            // are refreshed because a tuned element may have changed its size.
            UpdateAllGroups();
            Invalidate();
        }

        /// <summary>
        /// Wired to MouseDown of the three text boxes in InitializeComponent; records the box on
        /// which its own context menu, menuOnControl, was opened.
        /// </summary>
        private void MouseDown_Control(object sender, MouseEventArgs e)
        {
            ctrlPressed = sender as Control;
        }

        /// <summary>
        /// Opens the modal about dialog at the screen point of the logo's center.
        /// </summary>
        private void ShowAboutLibrary ()
        {
            Form_AboutLibrary fmAbout = new Form_AboutLibrary ( PointToScreen(
                Point.Round ( Auxi_Geometry.Middle(btnLogo.MainElementArea) ) )) ;
            fmAbout.ShowDialog () ;
        }

        /// <summary>
        /// The text boxes are rewritten and Changed raised only when SwapEndValues reports true.
        /// </summary>
        private void SwapValues ()
        {
            if ( scaleSrc.SwapEndValues () )
            {
                textLT.Text = scaleSrc.ValueLT.ToString ( scaleSrc.ValuesFormat );
                textRB.Text = scaleSrc.ValueRB.ToString ( scaleSrc.ValuesFormat );
                UpdateSourceForm();
            }
        }
        /// <summary>
        /// The dialog starts at the scale's current text color; only OK writes the new color back.
        /// </summary>
        private void ChangeNumbersColor ()
        {
            ColorDialog clrdlg = new ColorDialog();
            clrdlg.Color = scaleSrc.TextsColor ;
            if (clrdlg.ShowDialog() == DialogResult.OK)
            {
                scaleSrc.TextsColor = clrdlg.Color;
                UpdateSourceForm();
            }
        }

        private void ChangeNumbersFont()
        {
            FontDialog fntdlg = new FontDialog();
            fntdlg.Font = scaleSrc.Font ;
            if (fntdlg.ShowDialog() == DialogResult.OK)
            {
                scaleSrc.Font = fntdlg.Font ;
                UpdateSourceForm();
            }
        }

        /// <summary>
        /// Modal; a SelectedIndex below 0 means nothing was chosen, otherwise the index picks the
        /// format from Auxi_Convert.valueformats.
        /// </summary>
        private void SelectNumbersFormat ()
        {
            Form_NumbersFormat_GR fmFormat = new Form_NumbersFormat_GR ( scaleSrc.ValuesFormat );
            fmFormat.ShowDialog () ;   // waits until closed
            if (fmFormat.SelectedIndex >= 0)
            {
                scaleSrc.ValuesFormat = Auxi_Convert.valueformats[fmFormat.SelectedIndex];
                UpdateSourceForm();
            }
        }

        private void ChangeLinesColor () {
            ColorDialog clrdlg = new ColorDialog () ;
            clrdlg.Color = scaleSrc.LineColor ;
            if ( clrdlg.ShowDialog() == DialogResult.OK )
            {
                    scaleSrc.LineColor = clrdlg.Color ;
                    UpdateSourceForm() ;
            }
        }

        private void FlipTicks ()
        {
            scaleSrc.FlipTicks () ;
            UpdateSourceForm () ;
        }
        // specific actions (invoked after choice in context menu)
        // miNames are according to Form_Tuning_ScaleNumbersHor.Designer.cs

        private void Click_miModify_btnFormat(object sender, EventArgs e)
        {
            // The tuning form opens near the button's lower-right corner, 4 pixels in from the
            // right and 3 up from the bottom.
            Point ptMove = Point.Round ( new PointF ( btnFormat.Right - 4, btnFormat.Bottom - 3 ) ) ;
            btnFormat.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMove));
        }

        /// <summary>
        /// Hiding changes the Values frame and removes the button from the Mover; Unveil elements
        /// on group Values makes it visible again.
        /// </summary>
        private void Click_miHide_btnText(object sender, EventArgs e)
        {
            btnFormat.Visible = false;
            groupValues.Update () ;
            RenewMover () ;
        }

        private void Click_miHide_btnSwap(object sender, EventArgs e)
        {
            btnSwapValues_LeftRight.Visible = false;
            groupValues.Update () ;
            RenewMover () ;
        }

        /// <summary>
        /// checkboxPressed is the check last caught in OnMouseDown, the one the menu was opened on.
        /// </summary>
        private void Click_miModify_CheckBox(object sender, EventArgs e)
        {
            checkboxPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        }

        /// <summary>
        /// The check may belong to any group, so every frame is updated.
        /// </summary>
        private void Click_miHide_CheckBox(object sender, EventArgs e)
        {
            checkboxPressed.Visible = false;
            UpdateAllGroups () ;
            RenewMover () ;
        }

        private void Opening_menuOnNumeric (object sender, System.ComponentModel.CancelEventArgs e) {
            // Hide is disabled when the menu opens on numInnerValues; Click_miHide_Numeric
            // refreshes only groupLines, and groupInnerValues always keeps numInnerValues in its
            // frame and in the Mover.
            ToolStripItemCollection itemsOnNumeric = menuOnNumeric.Items ;
            ((ToolStripMenuItem)(itemsOnNumeric["miHide_Numeric"])).Enabled = ! ( numericPressed.ID == numInnerValues.ID ) ;
        }

        private void Click_miModify_Numeric(object sender, EventArgs e)
        {
            numericPressed.Modify(new EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
        }

        /// <summary>
        /// Given the disabled item for numInnerValues, only the three numeric boxes of group Lines
        /// reach here.
        /// </summary>
        private void Click_miHide_Numeric(object sender, EventArgs e)
        {
            numericPressed.Visible = false;
            groupLines.Update () ;
            RenewMover () ;
        }

        private void Opening_menuOnGroupArbitrary(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Adjusts the menu to the group it opens on: the fix item's text follows the Movable
            // state of one representative element, and Unveil is enabled only while at least one
            // hideable element of that group is hidden. The final else covers groupLines, the
            // fifth Group_ArbitraryElements of the form.
            ToolStripItemCollection itemsOnGroup = menuOnGroupArbitrary.Items;
            long iID = groupPressed.ID ;
            if ( iID == groupLeftValue.ID ) {
                itemsOnGroup["miFixUnfix_elements"].Text = scLeftValue.Movable ?
                    "Fix elements" : "Unfix elements";
                // unveil elements
                ((ToolStripMenuItem)(itemsOnGroup["miUnveil_elements"])).Enabled =
                    ! ( checkShow_LeftValue.Visible && checkAdjustToGrid_LeftValue.Visible ) ;
            }
            else if ( iID == groupInnerValues.ID ) {
                itemsOnGroup["miFixUnfix_elements"].Text = scGridStep.Movable ?
                    "Fix elements" : "Unfix elements";
                // unveil elements
                ((ToolStripMenuItem)(itemsOnGroup["miUnveil_elements"])).Enabled =
                    ! ( checkShow_InnerValues.Visible ) ;

            }
            else if ( iID == groupRightValue.ID ) {
                itemsOnGroup["miFixUnfix_elements"].Text = scRightValue.Movable ?
                    "Fix elements" : "Unfix elements";
                // unveil elements
                ((ToolStripMenuItem)itemsOnGroup["miUnveil_elements"]).Enabled =
                    ! ( checkShow_RightValue.Visible && checkAdjustToGrid_RightValue.Visible ) ;
            }
            else if ( iID == groupValues.ID ) {
                itemsOnGroup["miFixUnfix_elements"].Text = groupLeftValue.Movable ?
                    "Fix elements" : "Unfix elements";
                // unveil elements
                ((ToolStripMenuItem)(itemsOnGroup["miUnveil_elements"])).Enabled =
                  ! ( checkShow_LeftValue.Visible && checkAdjustToGrid_LeftValue.Visible &&
                      checkShow_InnerValues.Visible &&
                      checkShow_RightValue.Visible && checkAdjustToGrid_RightValue.Visible &&
                      btnSwapValues_LeftRight.Visible && btnFormat.Visible);
            }
            else {
                itemsOnGroup["miFixUnfix_elements"].Text = btnClr_Lines.Movable ?
                    "Fix elements" : "Unfix elements";
                // unveil elements
                ((ToolStripMenuItem)(itemsOnGroup["miUnveil_elements"])).Enabled =
                    ! (checkMainLine.Visible && checkInnerTicks.Visible && checkEndTicks.Visible 
                    && numLength_Ticks.Visible && numLength_Subticks.Visible
                    && numSubIntervals.Visible);
            }
        }

        private void Click_miModify_groupArbitrary(object sender, EventArgs e)
        {
            groupPressed.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
        }

        /// <summary>
        /// Flips the Movable state of the same representative element the menu text was based on
        /// and applies the result to every element of the pressed group, so they all end up in one
        /// state. For Values the inner groups are switched as wholes, not their elements. The Mover
        /// is rebuilt afterwards.
        /// </summary>
        private void Click_miFixUnfix_elements(object sender, EventArgs e)
        {
            long iID = groupPressed.ID ;
            bool bOn ;
            if ( iID == groupLeftValue.ID ) {
                bOn = ! scLeftValue.Movable ;
                checkShow_LeftValue.Movable = bOn ;
                checkAdjustToGrid_LeftValue.Movable = bOn ;
                scLeftValue.Movable = bOn ;
            }
            else if ( iID == groupInnerValues.ID ) {
                bOn = ! scGridStep.Movable ;
                checkShow_InnerValues.Movable = bOn ;
                groupRadios.Movable = bOn ;
                scGridStep.Movable = bOn ;
                numInnerValues.Movable = bOn ;
            } 
            else if ( iID == groupRightValue.ID ) {
                bOn = ! scRightValue.Movable ;
                checkShow_RightValue.Movable = bOn ;
                checkAdjustToGrid_RightValue.Movable = bOn ;
                scRightValue.Movable = bOn ;
            }
            else if ( iID == groupValues.ID ) {
                bOn = ! groupLeftValue.Movable ;
                groupLeftValue.Movable = bOn ;
                groupInnerValues.Movable = bOn ;
                groupRightValue.Movable = bOn ;
                btnSwapValues_LeftRight.Movable = bOn ;
                btnClr_Values.Movable = bOn ;
                btnFont_Values.Movable = bOn ;
                btnFormat.Movable = bOn ;
            }
            else {
                bOn = ! btnClr_Lines.Movable ;
                checkMainLine.Movable = bOn ;
                checkInnerTicks.Movable = bOn ;
                checkEndTicks.Movable = bOn ;
                numLength_Ticks.Movable = bOn ;
                numLength_Subticks.Movable = bOn ;
                numSubIntervals.Movable = bOn ;
                btnClr_Lines.Movable = bOn ;
                btnFlipTicks_Ver.Movable = bOn ;
            }
            RenewMover () ;
        }

        /// <summary>
        /// Makes every hideable element of the pressed group visible, updates that group's frame
        /// and, for an inner group, the Values frame that contains it; RenewMover then puts the
        /// elements back into the Mover.
        /// </summary>
        private void Click_miUnveil_elements(object sender, EventArgs e)
        {
            long iID = groupPressed.ID ;
            if ( iID == groupLeftValue.ID ) {
                checkShow_LeftValue.Visible = true;
                checkAdjustToGrid_LeftValue.Visible = true ;
                groupLeftValue.Update();
                groupValues.Update();
            }
            else if ( iID == groupInnerValues.ID ) {
                checkShow_InnerValues.Visible = true ;
                groupInnerValues.Update () ;
                groupValues.Update () ;
            }
            else if ( iID == groupRightValue.ID ) {
                checkShow_RightValue.Visible = true ;
                checkAdjustToGrid_RightValue.Visible = true ;
                groupRightValue.Update();
                groupValues.Update();
            }
            else if ( iID == groupValues.ID ) {
                checkShow_LeftValue.Visible = true ;
                checkAdjustToGrid_LeftValue.Visible = true ;
                checkShow_InnerValues.Visible = true ;
                checkShow_RightValue.Visible = true ;
                checkAdjustToGrid_RightValue.Visible = true ;
                btnSwapValues_LeftRight.Visible = true ;
                btnFormat.Visible = true ;
                    groupLeftValue.Update() ;
                    groupInnerValues.Update () ;
                    groupRightValue.Update () ;
                    groupValues.Update () ;
            }
            else {
                checkMainLine.Visible = true ;
                checkInnerTicks.Visible = true ;
                checkEndTicks.Visible = true ;
                numLength_Ticks.Visible = true ;
                numLength_Subticks.Visible = true ;
                numSubIntervals.Visible = true ;
                groupLines.Update () ;
            }
            RenewMover() ;
        }

        /// <summary>
        /// Rebuilds the pressed group at its current location with fresh elements; for an inner
        /// group the Values frame is updated around it, and rebuilding Values also rebuilds its
        /// three inner groups. The new elements start blank, so UpdateViewByScale refills them from
        /// the scale before the Mover is renewed.
        /// </summary>
        private void Click_miDefaultView_group ( object sender, EventArgs e )
        {
            long iID = groupPressed.ID ;
            PointF ptLocate = groupPressed.Location ;
            if ( iID == groupLeftValue.ID ) {
                DefaultView_groupLeftValue ( ptLocate ) ;
                groupValues.Update() ;
            }
            else if ( iID == groupInnerValues.ID ) {
                DefaultView_groupInnerValues ( ptLocate ) ;
                groupValues.Update() ;
            }
            else if ( iID == groupRightValue.ID ) {
                DefaultView_groupRightValue ( ptLocate ) ;
                groupValues.Update() ;
            }
            else if ( iID == groupValues.ID ) {
                DefaultView_groupValues ( ptLocate ) ;
            }
            else {
                DefaultView_groupLines ( ptLocate ) ;
            }
            // view existing elements
            UpdateViewByScale () ;
            //
            RenewMover() ;
        }

        /// <summary>
        /// ctrlPressed comes from MouseDown_Control. A new font can change the text box height, so
        /// the three inner groups and Values recompute their frames.
        /// </summary>
        private void Click_miFont_Control(object sender, EventArgs e)
        {
            FontDialog fntdlg = new FontDialog();
            fntdlg.Font = ctrlPressed.Font;
            if (fntdlg.ShowDialog() == DialogResult.OK)
            {
                ctrlPressed.Font = fntdlg.Font;
                groupLeftValue.Update () ;
                groupInnerValues.Update () ;
                groupRightValue.Update () ;
                groupValues.Update () ;
                Invalidate();
            }
        }
        /// <summary>
        /// The comments given text in this form belong to the numeric boxes of group Lines, and
        /// only groupLines is updated.
        /// </summary>
        private void Click_miFont_Cmnt(object sender, EventArgs e)
        {
            FontDialog fntdlg = new FontDialog();
            fntdlg.Font = cmntPressed.Font;
            if (fntdlg.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Font = fntdlg.Font;
                groupLines.Update () ;
                Invalidate();
            }
        }
        private void Click_miColor_Cmnt(object sender, EventArgs e)
        {
            ColorDialog clrdlg = new ColorDialog();
            clrdlg.Color = cmntPressed.Color;
            if (clrdlg.ShowDialog() == DialogResult.OK)
            {
                cmntPressed.Color = clrdlg.Color;
                Invalidate();
            }
        }
        private void Click_miModify_Info ( object sender, EventArgs e )
        {
            info.Modify( new EventHandler ( ParamsChanged ), this.PointToScreen ( ptMouse_Up) ) ;
        }
        /// <summary>
        /// Applies the chosen font to every text-bearing element and to the group titles, then
        /// updates all frames and rebuilds the Mover since element sizes follow the font.
        /// FontTitleDefault recomputes the two title fonts that the DefaultView_* methods use at
        /// the next rebuild; the existing titles take fntSelected itself. SAMPLE keeps m_fntSample.
        /// </summary>
        private void Click_miFont(object sender, EventArgs e)
        {
            FontDialog fntdlg = new FontDialog();
            fntdlg.Font = fntSelected ;
            if ( fntdlg.ShowDialog () == DialogResult.OK )
            {
                fntSelected = fntdlg.Font ;
                FontTitleDefault () ;
                //
                checkShow_LeftValue.Font = fntSelected;
                checkAdjustToGrid_LeftValue.Font = fntSelected;
                scLeftValue.Font = fntSelected ;
                //
                groupLeftValue.GroupParameters.TitleFont = fntSelected;
                //
                checkShow_InnerValues.Font = fntSelected;
                groupRadios.ElementsFont = fntSelected;
                scGridStep.Font = fntSelected ;
                numInnerValues.Font = fntSelected;
                //
                groupInnerValues.GroupParameters.TitleFont = fntSelected;
                //
                checkShow_RightValue.Font = fntSelected;
                checkAdjustToGrid_RightValue.Font = fntSelected;
                scRightValue.Font = fntSelected ;
                groupRightValue.GroupParameters.TitleFont = fntSelected;
                // primary groups
                btnFormat.Font = fntSelected;
                groupValues.GroupParameters.TitleFont = fntSelected;
                //
                checkMainLine.Font = fntSelected;
                checkInnerTicks.Font = fntSelected;
                checkEndTicks.Font = fntSelected;
                numLength_Ticks.Font = fntSelected;
                numLength_Subticks.Font = fntSelected;
                numSubIntervals.Font = fntSelected;
                groupLines.GroupParameters.TitleFont = fntSelected ;
                //
                info.Font = fntSelected;
                //
                UpdateAllGroups();
                //
                RenewMover();
            }
        }

        /// <summary>
        /// Discards the current layout, builds the default one, refills it from the scale and
        /// registers it with the Mover, in that order.
        /// </summary>
        private void Click_miDefaultView ( object sender, EventArgs e )
        {
            DefaultView () ;
            UpdateViewByScale () ;
            RenewMover () ;
        }

        #endregion

        #region registry

        /// <summary>
        /// Writes the Main value and then each element under its own name; these names must match
        /// the ones RestoreFromRegistry reads. Any exception is swallowed and the key is closed in
        /// finally.
        /// </summary>
        private void SaveIntoRegistry()
        {
            string strAppRegKey = Auxi_DLL_Internal.PathDefinedByExecutable();

            strAppRegKey += strAddRegKey;
            RegistryKey regParent = null;
            try
            {
                // Opens the subkey under HKEY_CURRENT_USER, creating it when absent, at the
                // executable-based path plus strAddRegKey.
                regParent = Registry.CurrentUser.CreateSubKey(strAppRegKey);
                if (regParent != null)
                {
                    // Six strings in a fixed order: version, client width and height, font name,
                    // size in points and style as an integer; RestoreFromRegistry reads the size
                    // from index 1 and the font from index 3.
                    regParent.SetValue(nameMain,
                            new string[] {
                                m_version.ToString(),
                                ClientSize.Width.ToString(), ClientSize.Height.ToString(),
                                fntSelected.Name, fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString()
                            }, RegistryValueKind.MultiString);
                    // Elements are written group by group, each group after its elements, the same
                    // order in which RestoreFromRegistry reads them back.
                    info.IntoRegistry(regParent, "Info") ;
                    //
                    checkShow_LeftValue.IntoRegistry ( regParent,
                        "checkShow_LeftValue") ;
                    checkAdjustToGrid_LeftValue.IntoRegistry ( regParent,
                        "checkAdjustToGrid_LeftValue") ;
                    scLeftValue.IntoRegistry ( regParent, "scLeftValue" ) ;
                    groupLeftValue.IntoRegistry ( regParent, "groupLeftValue") ;
                    //
                    checkShow_InnerValues.IntoRegistry ( regParent,
                        "checkShow_InnerValues") ;
                    groupRadios.IntoRegistry ( regParent, "groupRadios" ) ;
                    scGridStep.IntoRegistry ( regParent, "scGridStep") ;    
                    numInnerValues.IntoRegistry ( regParent, "numInnerValues" ) ;
                    groupInnerValues.IntoRegistry ( regParent, "groupInnerValues" ) ;
                    //
                    checkShow_RightValue.IntoRegistry ( regParent,
                        "checkShow_RightValue" ) ;
                    checkAdjustToGrid_RightValue.IntoRegistry ( regParent,
                        "checkAdjustToGrid_RightValue" ) ;
                    scRightValue.IntoRegistry ( regParent,
                        "scRightValue" ) ;
                    groupRightValue.IntoRegistry ( regParent,
                        "groupRightValue" ) ;
                    //
                    btnSwapValues_LeftRight.IntoRegistry ( regParent,
                        "btnSwapValues_LeftRight" ) ;
                    btnClr_Values.IntoRegistry ( regParent, "btnClr_Values" ) ;
                    btnFont_Values.IntoRegistry ( regParent, "btnFont_Values" ) ;
                    btnFormat.IntoRegistry(regParent, "btnFormat");
                    groupValues.IntoRegistry(regParent, "groupValues") ;
                    //
                    checkMainLine.IntoRegistry ( regParent, "checkMainLine") ;
                    checkInnerTicks.IntoRegistry ( regParent, "checkInnerTicks") ;
                    checkEndTicks.IntoRegistry ( regParent, "checkEndTicks") ;
                    numLength_Ticks.IntoRegistry ( regParent, "numLength_Ticks") ;
                    numLength_Subticks.IntoRegistry ( regParent, "numLength_Subticks") ;
                    numSubIntervals.IntoRegistry ( regParent, "numSubIntervals") ;
                    btnClr_Lines.IntoRegistry ( regParent, "btnClr_Lines" ) ;
                    btnFlipTicks_Ver.IntoRegistry ( regParent, "btnFlipTicks_Ver" ) ;
                    groupLines.IntoRegistry ( regParent, "groupLines" ) ;
                    //
                    positioningSample.IntoRegistry(regParent, "positioningSample");
                }
            }
            catch { }
            finally
            {
                if ( regParent != null ) {
                    regParent.Close();
                }
            }
        }

        /// <summary>
        /// Rebuilds every element in the order SaveIntoRegistry wrote them, each group only after
        /// its elements because the group's delegates read them. Any null result returns at once
        /// and leaves bRestored false, as does any exception, so OnLoad falls back to DefaultView.
        /// </summary>
        private void RestoreFromRegistry()
        {
            string strAppRegKey = Auxi_DLL_Internal.PathDefinedByExecutable();
            strAppRegKey += strAddRegKey;
            RegistryKey regParent = null;
            try
            {
                regParent = Registry.CurrentUser.OpenSubKey(strAppRegKey);
                if (regParent != null)
                {
                    // correct restore only in case if data were saved
                    // by use of current method version
                    string[] inf = (string[])regParent.GetValue(nameMain);
                    // Accepted only with exactly six strings and the current m_version; a
                    // non-numeric first string throws and is caught below.
                    if (inf != null && inf.Length == 6 &&
                        Convert.ToInt32(inf[0]) == m_version)
                    {
                        ClientSize = Auxi_Convert.ToSize(inf, 1);
                        fntSelected = Auxi_Convert.ToFont(inf, 3);
                        //
                        info = Info_Resizable.FromRegistry ( this, mover, regParent, "Info" ) ;
                        // A null font or info ends the restore here, before anything else is read.
                        if ( fntSelected == null || info == null ) {
                            return ;
                        }
                        // Recomputed from the restored font so the title fonts match it.
                        FontTitleDefault () ;
                        //
                        checkShow_LeftValue = CheckBox_GR.FromRegistry ( this, mover, regParent, 
                            "checkShow_LeftValue" ) ;
                        checkAdjustToGrid_LeftValue = CheckBox_GR.FromRegistry ( this, mover, regParent, 
                            "checkAdjustToGrid_LeftValue" ) ;
                        // The text box made in InitializeComponent is passed in to be wrapped, the
                        // same way scGridStep and scRightValue receive textStep and textRB.
                        scLeftValue = Control_Solitary.FromRegistry(this, mover, regParent,
                            "scLeftValue", textLT ) ;
                        if ( checkShow_LeftValue == null 
                            || checkAdjustToGrid_LeftValue == null || scLeftValue == null ) {
                            return ;
                        }
                        groupLeftValue = Group_ArbitraryElements.FromRegistry (
                            this, mover, regParent, "groupLeftValue",
                            new Delegate_Bounds ( ElemsArea_groupLeftValue ),
                            new Delegate_Draw ( DrawElems_groupLeftValue ),
                            new Delegate_Move ( SynchroMove_groupLeftValue ),
                            new Delegate_IntoMover ( IntoMover_groupLeftValue ) ) ;
                        if ( groupLeftValue == null ) {
                            return ;
                        }
                        //
                        checkShow_InnerValues = CheckBox_GR.FromRegistry ( this, mover, regParent, 
                            "checkShow_InnerValues" ) ;
                        groupRadios = Group_RadioButtons.FromRegistry ( this, mover, regParent, 
                            "groupRadios" ) ;
                        scGridStep = Control_Solitary.FromRegistry ( this, mover, regParent,
                            "scGridStep", textStep ) ;
                        numInnerValues = NumericUpDown_GR.FromRegistry(this, mover, regParent, 
                            "numInnerValues");
                        if ( checkShow_InnerValues == null || groupRadios == null 
                            || scGridStep == null || numInnerValues == null ) {
                            return ;
                        }
                        groupInnerValues = Group_ArbitraryElements.FromRegistry(
                            this, mover, regParent, "groupInnerValues",
                            new Delegate_Bounds ( ElemsArea_groupInnerValues ),
                            new Delegate_Draw ( DrawElems_groupInnerValues ),
                            new Delegate_Move ( SynchroMove_groupInnerValues ),
                            new Delegate_IntoMover ( IntoMover_groupInnerValues ) ) ;
                        if ( groupInnerValues == null ) {
                            return ;
                        }
                        //
                        checkShow_RightValue = CheckBox_GR.FromRegistry ( this, mover, regParent, 
                            "checkShow_RightValue" ) ;
                        checkAdjustToGrid_RightValue = CheckBox_GR.FromRegistry ( this, mover, regParent, 
                            "checkAdjustToGrid_RightValue" ) ;
                        scRightValue = Control_Solitary.FromRegistry(this, mover, regParent, 
                            "scRightValue", textRB ) ;
                        if ( checkShow_RightValue == null || checkAdjustToGrid_RightValue == null
                            || scRightValue == null ) {
                            return ;
                        }
                        groupRightValue = Group_ArbitraryElements.FromRegistry(this, mover, regParent, 
                            "groupRightValue",
                            new Delegate_Bounds ( ElemsArea_groupRightValue ),
                            new Delegate_Draw ( DrawElems_groupRightValue ),
                            new Delegate_Move ( SynchroMove_groupRightValue ),
                            new Delegate_IntoMover ( IntoMover_groupRightValue ) ) ;
                        if ( groupRightValue == null ) {
                            return ;
                        }
                        //
                        btnSwapValues_LeftRight = Button_Drawing.FromRegistry(this, mover, regParent,
                            "btnSwapValues_LeftRight", DrawSwapValuesLR_onBtn);
                        btnClr_Values = Button_Drawing.FromRegistry(this, mover, regParent,
                            "btnClr_Values", Auxi_Drawing.ButtonTop_Rainbow);
                        btnFont_Values = Button_Drawing.FromRegistry(this, mover, regParent,
                            "btnFont_Values", Auxi_Drawing.ButtonTop_Letters);
                        btnFormat = Button_Text.FromRegistry ( this, mover, regParent, "btnFormat" ) ;
                        if ( btnSwapValues_LeftRight == null || btnClr_Values == null
                            || btnFont_Values == null || btnFormat == null ) {
                            return ;
                        }
                        groupValues = Group_ArbitraryElements.FromRegistry(
                            this, mover, regParent, "groupValues",
                            new Delegate_Bounds ( ElemsArea_groupValues ),
                            new Delegate_Draw ( DrawElems_groupValues ),
                            new Delegate_Move ( SynchroMove_groupValues ),
                            new Delegate_IntoMover ( IntoMover_groupValues ) ) ;
                        if ( groupValues == null ) {
                            return ;
                        }
                        //
                        checkMainLine = CheckBox_GR.FromRegistry ( this, mover, regParent, "checkMainLine" ) ;
                        checkInnerTicks = CheckBox_GR.FromRegistry ( this, mover, regParent, "checkInnerTicks" ) ;
                        checkEndTicks = CheckBox_GR.FromRegistry ( this, mover, regParent, "checkEndTicks" ) ;
                        numLength_Ticks = NumericUpDown_GR.FromRegistry ( this, mover, regParent,
                            "numLength_Ticks" ) ;
                        numLength_Subticks = NumericUpDown_GR.FromRegistry ( this, mover, regParent,
                             "numLength_Subticks" ) ;
                        numSubIntervals = NumericUpDown_GR.FromRegistry ( this, mover, regParent, 
                            "numSubIntervals" ) ;
                        btnClr_Lines = Button_Drawing.FromRegistry ( this, mover, regParent, "btnClr_Lines", 
                            Auxi_Drawing.ButtonTop_Rainbow ) ;
                        btnFlipTicks_Ver = Button_Drawing.FromRegistry ( this, mover, regParent, 
                            "btnFlipTicks_Ver", DrawFlipTicks_Ver_onBtn);
                        if ( checkMainLine == null || checkInnerTicks == null || checkEndTicks == null
                            || numLength_Ticks == null || numLength_Subticks == null
                            || numSubIntervals == null || btnClr_Lines == null || btnFlipTicks_Ver == null ) {
                            return ;
                        }
                        groupLines = Group_ArbitraryElements.FromRegistry (
                            this, mover, regParent, "groupLines",
                            new Delegate_Bounds ( ElemsArea_groupLines ),
                            new Delegate_Draw ( DrawElems_groupLines ),
                            new Delegate_Move ( SynchroMove_groupLines ),
                            new Delegate_IntoMover ( IntoMover_groupLines ) ) ;
                        if ( groupLines == null ) {
                            return ;
                        }
                        //
                        positioningSample = TextPositioning.FromRegistry(this, mover, regParent,
                            "positioningSample");
                        // Reaching this point means every element came back, and only then is
                        // bRestored set.
                        if ( positioningSample == null ) {
                            return ;
                        }
                        // restore from registry is successful
                        bRestored = true ;
                    }
                    regParent.Close();
                }
            }
            catch { }
            finally
            {
                if (regParent != null )
                {
                    regParent.Close();
                }
            }
        }



    #endregion    // registry

    }
}
