/*
 * Provides a tuning dialog for a Label_GR: the caller builds it with a screen point, hands over
 * the label through InitParams before showing it, and subscribes to Changed to learn about every
 * edit. On load, the layout of its movable controls is read back from the registry under the
 * current user; if any part is missing, the default layout is built instead. Either way the
 * controls are then synced with the label's current state and registered in a Mover, so the user
 * can drag them while clicks edit the label. The mouse handlers dispatch on the caught object's
 * type and on whether press and release were within three pixels. Edits write straight into the
 * label and raise Changed. On closing, the child tuning forms are closed, the label is unlinked
 * from the form, and the layout is written back to the registry.
 */
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Класс, реализующий заготовку формы для настройки свойств Label_GR.
    /// </summary>
    public class Form_Tuning_Label: Form
    {
        #region Состояние

        #region Номер последней версии организации данных
        /// <summary>
        /// Must match the first entry of the "Main" registry value for a saved layout to be
        /// restored; changing it makes every stored layout be ignored and rebuilt by DefaultView.
        /// </summary>
        private int m_version= 806;
        #endregion

        #region Настраиваемый объект
        /// <summary>
        /// Источник - объект, для настройки которого вызвана форма.
        /// </summary>
        Label_GR labelSrc;
        #endregion

        #region Мышь
        /// <summary>
        /// Стартовое положение мыши, в экранных координатах.
        /// </summary>
        Point ptMouseInit;
        /// <summary>
        /// Положение мыши при нажатии в последний раз.
        /// </summary>
        Point ptMouse_Down;
        /// <summary>
        /// Положение мыши при отпускании в последний раз.
        /// </summary>
        Point ptMouse_Up;
        #endregion

        #region Перетаскивания
        /// <summary>
        /// Holds every draggable element of the form. OnMouseDown, OnMouseMove and OnMouseUp go
        /// through it, and RenewMover rebuilds its list whenever elements are replaced.
        /// </summary>
        private Mover mover;
        #endregion

        #region Шрифты
        /// <summary>
        /// Шрифт для дополнительных комментариев.
        /// </summary>
        Font fntSelected;
        /// <summary>
        /// Шрифт для названий.
        /// </summary>
        Font fntTitleDefault;
        #endregion

        #region Цвета
        /// <summary>
        /// Appended to the executable-defined registry path, so this form's layout sits in its own
        /// subkey under the current user.
        /// </summary>
        const string strAddRegKey = "Form_Tuning_Label";
        /// <summary>
        /// Высота клавиш.
        /// </summary>
        int nBtnSize = 30;
        /// <summary>
        /// Собственный объект для заливки Rectangle_SizeRange_Commented.
        /// </summary>
        SolidBrush brushTextAlign = new SolidBrush(Color.Lime);
        #endregion

        #region Логотип библиотеки
        /// <summary>
        /// Side of the square logo button kept in the bottom-left corner; OnClientSizeChanged uses
        /// it to re-anchor the button to the bottom edge.
        /// </summary>
        float fLogoSide = 20;
        #endregion

        #region Пояснение к списку
        /// <summary>
        /// The embedded newline splits the info panel text into two lines.
        /// </summary>
        string txtInfo = "Menu can be called on many elements\nand at empty places.";
        #endregion

        #region Фигурные кнопки
        Button_Drawing btnLogo;
        #endregion

        #region Поля
        /// <summary>
        /// The four Group_ElasticFrame fields each wrap a set of controls. Their fields are
        /// replaced, not edited, when a group is rebuilt or restored. groupPressed, btnPressed,
        /// checkboxPressed and cmntPressed remember the object caught by the last mouse press, for
        /// OnMouseUp and the menu handlers.
        /// </summary>
        Group_ElasticFrame groupPressed;
        Button_GR btnPressed;
        Group_ElasticFrame groupBack;
        Button_Drawing btnClr_Back;
        /* Выбор прозрачности фона и его цвета.
         */
        Trackbar_GR trackbar;
        CheckBox_GR checkboxPressed;
        CheckBox_GR checkboxAsAround_Back;
        Group_ElasticFrame groupText;
        Button_Drawing btnFont_Text;
        Button_Drawing btnClr_Text;
        /* Настройка места текста внутри объекта.
         */
        Rectangle_SizeRange_Commented rcAlign;
        Group_ElasticFrame groupFrame;
        CheckBox_GR checkboxShowFrame;
        ListBox_GR listboxFrameType;
        Button_Drawing btnClr_Frame;
        Group_ElasticFrame groupCmnt;
        Button_Drawing btnClr_Cmnt;
        Button_Drawing btnFont_Cmnt;
        Comment_ToRectangle cmntPressed;
        CheckBox_GR checkboxAdjustHeight;
        Info_Resizable info;
        #endregion

        #region Дополнительные переменные состояния
        /// <summary>
        /// bRestored is set only when RestoreFromRegistry rebuilt every element. bAfterInit turns
        /// true at the end of OnLoad, once btnLogo and the mover list exist.
        /// </summary>
        bool bRestored;
        bool bAfterInit;
        #endregion

        #region Меню
        /// <summary>
        /// The five context menus are not attached permanently: OnMouseUp assigns one to
        /// ContextMenuStrip and OnContextMenuChanged shows it.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip menuOnGroup;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView_Group;
        private System.Windows.Forms.ContextMenuStrip menuOnCheckBox;
        private System.Windows.Forms.ToolStripMenuItem miModify_CheckBox;
        private System.Windows.Forms.ContextMenuStrip menuOnInfo;
        private System.Windows.Forms.ToolStripMenuItem miModify_Info;
        private System.Windows.Forms.ToolStripMenuItem miModify_Group;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ContextMenuStrip menuOnComment;
        private System.Windows.Forms.ToolStripMenuItem miFont_Cmnt;
        private System.Windows.Forms.ToolStripMenuItem miColor_Cmnt;
        private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
        private System.Windows.Forms.ToolStripMenuItem miFont;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView;
        #endregion

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Объявления
        #region События
        /// <summary>
        /// Сообщает об изменении состояния объекта.
        /// </summary>
        public event EventHandler Changed;
        #endregion
        #endregion

        #region Инициализация
        /// <summary>
        /// Only records the screen point used to place the form and builds the fonts. No controls
        /// exist until OnLoad, and OnLoad reads labelSrc, so InitParams must be called before the
        /// form is shown.
        /// </summary>
        public Form_Tuning_Label(Point ptMouseScreen)
        {
            // Must run first: it creates the menus and wires every event handler, including Load.
            InitializeComponent();
            this.ptMouseInit= ptMouseScreen;
            mover= new Mover(this);
            // The form's own font is the starting font for all labels, until restored from the
            // registry or picked through the "Font..." menu.
            fntSelected= this.Font;
            FontTitleDefault();
        }
        /// <summary>
        /// Инициализация параметров настраиваемого объекта.
        /// </summary>
        /// <param name="label">Настраиваемый объект.</param>
        public void InitParams(Label_GR label)
        {
            // The label is kept and edited in place; every change made here is written straight
            // into it.
            labelSrc= label;
            // Подписка на событие о смене пользователем параметров настриваемого объекта.
            labelSrc.TuningForm= this;
        }
        /// <summary>
        /// Действия при загрузке формы.
        /// </summary>
        private void OnLoad(Object sender, EventArgs e)
        {
            // On success this replaces every control with its saved copy. On failure bRestored
            // stays false and DefaultView builds fresh ones.
            RestoreFromRegistry();
            if (!bRestored)
                DefaultView();
            // Always needed, even after a restore: it creates btnLogo and copies the label's
            // current values into the controls, whose saved states may be out of date.
            UpdateFormView();
            // Must come after UpdateFormView, because RenewMover inserts btnLogo, which only
            // exists from that point on.
            RenewMover();
            // From here on, resizing moves the logo and RenewMover repaints; before this, btnLogo
            // could still be null.
            bAfterInit= true;
            // The form is placed relative to the mouse point given to the constructor, using three
            // quarters of the primary monitor size (for example 1440 × 810 on a 1920 × 1080
            // screen).
            this.Location= Auxi_Common.FormPosition(this, ptMouseInit, SystemInformation.PrimaryMonitorSize.Width*3/4, SystemInformation.PrimaryMonitorSize.Height*3/4, 0);
        }
        /// <summary>
        /// Обновление состояния элементов формы.
        /// </summary>
        private void UpdateFormView()
        {
            // A new logo button is created on each call, pinned to the bottom-left corner with a
            // one-pixel margin; the caller must run RenewMover so the new object replaces the old
            // one in the mover.
            btnLogo= new Button_Drawing(this, mover, new RectangleF(1,ClientSize.Height- fLogoSide-1, fLogoSide, fLogoSide),
                Auxi_Drawing.Draw_Logo);
            btnLogo.Resizing= Resizing.None;
            btnLogo.Movable= false;
            // The lines below repeat the state sync of the DefaultView_group... methods, because
            // restored controls carry the values they had when saved, not the label's current
            // ones.
            trackbar.Coefficient= Auxi_Colours.Transparency(labelSrc.BackColor);
            checkboxAsAround_Back.Checked= labelSrc.BackAsAround;
            // With "As around" checked, the background follows the surrounding colour, so its
            // colour button and transparency trackbar are switched off together.
            btnClr_Back.Enabled= trackbar.Enabled= !checkboxAsAround_Back.Checked;
            listboxFrameType.SelectedIndex= (int)labelSrc.FrameType;
            checkboxShowFrame.Checked= labelSrc.ShowFrame;
            listboxFrameType.Enabled= checkboxShowFrame.Checked;
            // The frame colour can be chosen only while the frame is shown and its type is Line.
            btnClr_Frame.Enabled= checkboxShowFrame.Checked && labelSrc.FrameType==RectFrameType.Line;
            btnClr_Cmnt.Enabled= btnFont_Cmnt.Enabled= labelSrc.CommentExist;
            checkboxAdjustHeight.Checked= labelSrc.HeightAdjustmentToFont;
        }
        /// <summary>
        /// Действия перед закрытием формы.
        /// </summary>
        private void OnFormClosing(Object sender, FormClosingEventArgs e)
        {
            // Child tuning forms are closed before the label is unlinked and the layout saved, so
            // no child form stays open over a closed owner.
            CloseTuningForms();
            // Отказ от подписки на событие о смене пользователем параметров настриваемого объекта.
            labelSrc.TuningForm= null;
            // Runs on every close, so the layout left by the user is what the next opening
            // restores.
            SaveIntoRegistry();
        }
        /// <summary>
        /// Переопределённый метод обработки события смены размеров области под управляющиx элементов формы.
        /// </summary>
        private void OnClientSizeChanged(object sender, EventArgs e)
        {
            // ClientSize is set inside InitializeComponent, DefaultView and RestoreFromRegistry,
            // before btnLogo exists; this guard skips those early calls.
            if (bAfterInit)
            {
                btnLogo.Location= new PointF(1, ClientSize.Height- fLogoSide-1);
                Invalidate();
            }
        }
        /// <summary>
        /// Установка параметров шрифта заголовков.
        /// </summary>
        private void FontTitleDefault()
        {
            // Titles use the selected family at 1.1 times its size, in italic: a 10-point font
            // gives 11-point italic titles. It must be called again whenever fntSelected changes.
            fntTitleDefault= new Font(fntSelected.FontFamily, fntSelected.SizeInPoints*1.1f, FontStyle.Italic);
        }
        /// <summary>
        /// Заполнение формы так, как будто она вызвана впервые после запуска приложения.
        /// </summary>
        private void DefaultView()
        {
            // Builds all four groups and the loose elements from scratch. Positions chain off
            // earlier results, so the order of the calls below matters.
            Spaces space= new Spaces(this, fntSelected);
            float xL= space.FormSideSpace;
            // The group is first built at a placeholder point because its TitleProminence, needed
            // to compute the real top, is only known once it exists.
            DefaultView_groupBack(new PointF(xL, 30));
            float yT= space.FormTopSpace+ groupBack.TitleProminence;
            groupBack.Location= new PointF(xL, yT);
            // Frame sits to the right of Background, with their frame areas aligned at the top.
            DefaultView_groupFrame(new PointF(groupBack.Right+ space.Hor_betweenFrames, groupBack.FrameArea.Top));
            DefaultView_groupText(new PointF(xL, groupBack.Bottom+ space.Ver_betweenFrames+ groupBack.TitleProminence));
            // Comment sits under Frame, with its top aligned to the Text group's frame area.
            DefaultView_groupCmnt(new PointF(groupFrame.Left, groupText.FrameArea.Top));
            checkboxAdjustHeight= new CheckBox_GR(this, mover, new PointF(groupText.Right+ 50, groupText.Bottom- 30), "Adjust height to font", fntSelected);
            // The checkbox's bottom is aligned with the Text group's bottom, unless that would
            // place it above the Comment group plus a gap; then it goes just below that group
            // instead.
            checkboxAdjustHeight.Location= new PointF(checkboxAdjustHeight.Left, Math.Max(groupText.Bottom- checkboxAdjustHeight.Height, groupCmnt.Bottom+ space.Ver_betweenFrames));
            info= new Info_Resizable(this, mover, new PointF(fLogoSide+ space.Hor_betweenFrames, groupText.Bottom+ space.Ver_betweenFrames),
                txtInfo, fntSelected, Color.LightYellow);
            // Width reaches the rightmost of the Frame group, the checkbox and the info panel,
            // plus the side margin; height ends at the info panel plus the bottom margin.
            this.ClientSize= Size.Round(new SizeF(Math.Max(Math.Max(groupFrame.Right, checkboxAdjustHeight.RectAround.Right), info.Right)+ space.FormSideSpace,
                                                  info.Bottom+ space.FormBtmSpace));
        }
        /// <summary>
        /// Определение группы "Background" для формы так, как будто она вызвана впервые после запуска приложения.
        /// </summary>
        /// <param name="ptLT">Координаты левого верхнего угла определяемой группы.</param>
        private void DefaultView_groupBack(PointF ptLT)
        {
            // Also called from the "Default view (group)" menu with the group's current position.
            // It therefore ends by syncing the new controls with the label itself, since
            // UpdateFormView is not run on that path.
            Spaces space= new Spaces(this, fntSelected);
            double transparencyPercent= Auxi_Colours.Transparency(labelSrc.BackColor);
            // Built at a placeholder point with a 140-pixel track and the background's current
            // transparency as its value; the other controls are placed relative to it.
            trackbar= new Trackbar_GR(this, mover, Side.N, new PointF(60, 100), 140, transparencyPercent);
            {
                Auxi_Geometry.MeasureString(this, "Transparency", fntSelected);
                // Three labels above the track: "0" at the start, "1" at the end and
                // "Transparency" at the middle. They are made non-rotatable below.
                trackbar.AddComment(0, 6, TextBasis.N, "0", fntSelected, 0, ForeColor);
                trackbar.AddComment(1, 6, TextBasis.N, "1", fntSelected, 0, ForeColor);
                trackbar.AddComment(0.5, 6, TextBasis.N, "Transparency", fntSelected, 0, ForeColor);
                foreach (Comment_ToRectangle cmnt in trackbar.Comments)
                    cmnt.Rotatable= false;
            }
            // The colour button's left edge is 1.5 button sizes (45 pixels with nBtnSize 30) left
            // of the track, leaving a 15-pixel gap before it.
            btnClr_Back= new Button_Drawing(this, mover, new RectangleF(trackbar.FrameArea.Left- 1.5f*nBtnSize, trackbar.FrameArea.Top, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Back.Resizing= Resizing.None;
            checkboxAsAround_Back= new CheckBox_GR(this, mover, new PointF(btnClr_Back.RectAround.Left, trackbar.RectAround.Bottom+ space.Ver_betweenFrames), "As around", fntSelected);
            // The four delegates let the group measure, draw, move and register its inner
            // controls; each one reads the control fields, so those must be assigned before the
            // group is created.
            groupBack= new Group_ElasticFrame(this, mover, ptLT, new GroupGeneralParams(this, fntTitleDefault), "Background",
                ElemsArea_groupBack, DrawElems_groupBack, SynchroMove_groupBack, IntoMover_groupBack);
            trackbar.Coefficient= Auxi_Colours.Transparency(labelSrc.BackColor);
            checkboxAsAround_Back.Checked= labelSrc.BackAsAround;
            btnClr_Back.Enabled= trackbar.Enabled= !checkboxAsAround_Back.Checked;
        }
        /// <summary>
        /// Определение группы "Text" для формы так, как будто она вызвана впервые после запуска приложения.
        /// </summary>
        /// <param name="ptLT">Координаты левого верхнего угла определяемой группы.</param>
        private void DefaultView_groupText(PointF ptLT)
        {
            Spaces space= new Spaces(this, fntSelected);
            // The alignment picker starts at 90 × 45 pixels (3 × 1.5 button sizes); its width and
            // height may each be resized between 60 and 400.
            rcAlign= new Rectangle_SizeRange_Commented(this, mover, new RectangleF(130,100, 3*nBtnSize, nBtnSize*1.5f),
                new RectRange(60, 400, 60, 400), Fill_rcAlign, Side.N, SideAlignment.Left, 3, "Alignment", fntSelected, 0, ForeColor);
            rcAlign.Comment.Rotatable= false;
            // The font button goes one button width plus a gap to the left of the picker, and the
            // colour button sits under it.
            btnFont_Text= new Button_Drawing(this, mover, new RectangleF(rcAlign.Left- nBtnSize- space.Hor_betweenFrames, rcAlign.Top, nBtnSize, nBtnSize),
                Auxi_Drawing.ButtonTop_Letters);
            btnFont_Text.Resizing= Resizing.None;
            btnClr_Text= new Button_Drawing(this, mover, new RectangleF(btnFont_Text.Left, btnFont_Text.Bottom+ space.VerMin, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Text.Resizing= Resizing.None;
            groupText= new Group_ElasticFrame(this, mover, ptLT, new GroupGeneralParams(this, fntTitleDefault), "Text",
                ElemsArea_groupText, DrawElems_groupText, SynchroMove_groupText, IntoMover_groupText);
        }
        /// <summary>
        /// Рисование на поверхности настройщика rcAlign для настройки места текста внутри источника.
        /// </summary>
        /// <param name="grfx">Графическая поверхность.</param>
        private void Fill_rcAlign(Graphics grfx)
        {
            // The alignment is turned into a 0–8 index read row by row across a 3 × 3 grid: for
            // example, index 5 gives row 1 and column 2.
            int nBasicAlign= (int)Auxi_Convert.ContentAlignmentToRectBasic(labelSrc.ContentAlignment);
            int iRow= nBasicAlign/3;
            int iCol= nBasicAlign%3;
            RectangleF rcFace= rcAlign.MainElementArea;
            float dx= rcFace.Width/3;
            float dy= rcFace.Height/3;
            // The face is cleared with the form's background, the cell for the current alignment
            // is filled, and then the two inner lines in each direction plus the border mark the
            // nine cells.
            grfx.FillRectangle(new SolidBrush(this.BackColor), rcFace);
            grfx.FillRectangle(brushTextAlign, rcFace.Left+iCol*dx, rcFace.Top+iRow*dy, dx, dy);
            grfx.DrawLine(Pens.DarkGray, rcFace.Left, rcFace.Top+ dy, rcFace.Right, rcFace.Top+ dy);
            grfx.DrawLine(Pens.DarkGray, rcFace.Left, rcFace.Top+ 2*dy, rcFace.Right, rcFace.Top+ 2*dy);
            grfx.DrawLine(Pens.DarkGray, rcFace.Left+ dx, rcFace.Top, rcFace.Left+ dx, rcFace.Bottom);
            grfx.DrawLine(Pens.DarkGray, rcFace.Left+ 2*dx, rcFace.Top, rcFace.Left+ 2*dx, rcFace.Bottom);
            grfx.DrawRectangle(Pens.DarkGray, Rectangle.Round(rcFace));
        }
        /// <summary>
        /// Определение группы "Frame" для формы так, как будто она вызвана впервые после запуска приложения.
        /// </summary>
        /// <param name="ptLT">Координаты левого верхнего угла определяемой группы.</param>
        private void DefaultView_groupFrame(PointF ptLT)
        {
            Spaces space= new Spaces(this, fntSelected);
            int i;
            string[] strs= {"Line", "Sunken"};
            // The list is as wide as its longest item plus the vertical scrollbar width and 8
            // pixels of padding.
            float wList= 8+SystemInformation.VerticalScrollBarWidth+ Auxi_Geometry.Strings_MeasureLongest(this, strs, fntSelected, out i).Width;
            checkboxShowFrame= new CheckBox_GR(this, mover, new PointF(350, 100), "Show", fntSelected);
            // The item order is relied on elsewhere: the selected index is cast directly to
            // RectFrameType.
            listboxFrameType= new ListBox_GR(this, mover, new RectangleF(checkboxShowFrame.RectAround.Left, checkboxShowFrame.RectAround.Bottom+ space.Ver_betweenFrames, wList, 70), strs,
                fntSelected, 0);
            listboxFrameType.MaximumHeightLimit= ListMaxHeight.Optimal;
            // The list height is fitted to its items, replacing the 70-pixel starting height.
            listboxFrameType.OptimalHeight();
            btnClr_Frame= new Button_Drawing(this, mover, new RectangleF(listboxFrameType.Right+ space.Hor_betweenFrames, listboxFrameType.Top, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Frame.Resizing= Resizing.None;
            groupFrame= new Group_ElasticFrame(this, mover, ptLT, new GroupGeneralParams(this, fntTitleDefault), "Frame",
                ElemsArea_groupFrame, DrawElems_groupFrame, SynchroMove_groupFrame, IntoMover_groupFrame);
            // The group is synced with the label here, so a rebuild from the group menu shows
            // current values.
            listboxFrameType.SelectedIndex= (int)labelSrc.FrameType;
            checkboxShowFrame.Checked= labelSrc.ShowFrame;
            listboxFrameType.Enabled= checkboxShowFrame.Checked;
            btnClr_Frame.Enabled= checkboxShowFrame.Checked && labelSrc.FrameType==RectFrameType.Line;
        }
        /// <summary>
        /// Определение группы "Cmnt" для формы так, как будто она вызвана впервые после запуска приложения.
        /// </summary>
        /// <param name="ptLT">Координаты левого верхнего угла определяемой группы.</param>
        private void DefaultView_groupCmnt(PointF ptLT)
        {
            Spaces space= new Spaces(this, fntSelected);
            // Both buttons sit 10 pixels in from the group's given corner, side by side with a gap
            // between them.
            float yTop= ptLT.Y+ 10;
            btnClr_Cmnt= new Button_Drawing(this, mover, new RectangleF(ptLT.X+ 10, yTop, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Rainbow);
            btnClr_Cmnt.Resizing= Resizing.None;
            btnFont_Cmnt= new Button_Drawing(this, mover, new RectangleF(btnClr_Cmnt.Right+ space.Hor_betweenFrames, yTop, nBtnSize, nBtnSize), Auxi_Drawing.ButtonTop_Letters);
            btnFont_Cmnt.Resizing= Resizing.None;
            // This group alone gets its own four-value spacing set, unlike the other groups, which
            // use the default parameters.
            GroupGeneralParams generalParams= new GroupGeneralParams(this, new float[]{16, 16, 16, 16}, fntTitleDefault);
            groupCmnt= new Group_ElasticFrame(this, mover, ptLT, generalParams, "Comment",
                ElemsArea_groupCmnt, DrawElems_groupCmnt, SynchroMove_groupCmnt, IntoMover_groupCmnt);
            // Comment colour and font can be changed only while the label has a comment.
            btnClr_Cmnt.Enabled= btnFont_Cmnt.Enabled= labelSrc.CommentExist;
        }

        /// <summary>
        /// Определение области под управляющими элементами группы "Background".
        /// </summary>
        /// <returns>Указанная область.</returns>
        private RectangleF ElemsArea_groupBack()
        {
            // The group frame is sized around the union of its three controls' bounds.
            return RectangleF.Union(RectangleF.Union(btnClr_Back.RectAround, trackbar.RectAround), checkboxAsAround_Back.RectAround);
        }
        /// <summary>
        /// Перемещение управляющих элементов в группе "Background".
        /// </summary>
        /// <param name="dx">Смещение по горизонтали.</param>
        /// <param name="dy">Смещение по вертикали.</param>
        private void SynchroMove_groupBack(int dx, int dy)
        {
            // Called by the group when it is dragged, so its controls move with it by the same
            // offset.
            btnClr_Back.Move(dx, dy);
            checkboxAsAround_Back.Move(dx, dy);
            trackbar.Move(dx, dy);
        }
        /// <summary>
        /// Рисование содержимого группы "Back".
        /// </summary>
        /// <param name="grfx">Графическая поверхность.</param>
        private void DrawElems_groupBack(Graphics grfx)
        {
            // The trackbar is drawn first, so the checkbox and button paint over it where they
            // overlap.
            trackbar.Draw(grfx);
            checkboxAsAround_Back.Draw(grfx);
            btnClr_Back.Draw(grfx);
        }
        /// <summary>
        /// Включение управляющих элементов, находящихся внутри группы "Back", в список для drag-and-drop.
        /// </summary>
        /// <param name="mv">Список для drag-and-drop.</param>
        private void IntoMover_groupBack(Mover mv, int iPos)
        {
            // Every item is inserted at the same index, so the inner controls end up ahead of the
            // group's frame in the list; insertion order puts the button first.
            mv.Insert(iPos, groupBack);
            trackbar.IntoMover(mv, iPos);
            checkboxAsAround_Back.IntoMover(mv, iPos);
            btnClr_Back.IntoMover(mv, iPos);
        }
        /// <summary>
        /// Определение области под управляющими элементами группы "Text".
        /// </summary>
        /// <returns>Указанная область.</returns>
        private RectangleF ElemsArea_groupText()
        {
            // The union covers both buttons and the alignment picker, with its comment included in
            // its bounds.
            return RectangleF.Union(RectangleF.Union(btnFont_Text.RectAround, btnClr_Text.RectAround), rcAlign.RectAround);
        }
        /// <summary>
        /// Перемещение управляющих элементов в группе "Text".
        /// </summary>
        /// <param name="dx">Смещение по горизонтали.</param>
        /// <param name="dy">Смещение по вертикали.</param>
        private void SynchroMove_groupText(int dx, int dy)
        {
            // The three controls are moved by the same offset as the dragged group.
            btnFont_Text.Move(dx, dy);
            btnClr_Text.Move(dx, dy);
            rcAlign.Move(dx, dy);
        }
        /// <summary>
        /// Рисование содержимого группы "Text".
        /// </summary>
        /// <param name="grfx">Графическая поверхность.</param>
        private void DrawElems_groupText(Graphics grfx)
        {
            // The picker is drawn before the two buttons.
            rcAlign.Draw(grfx);
            btnClr_Text.Draw(grfx);
            btnFont_Text.Draw(grfx);
        }
        /// <summary>
        /// Включение управляющих элементов, находящихся внутри группы "Text", в список для drag-and-drop.
        /// </summary>
        /// <param name="mv">Список для drag-and-drop.</param>
        private void IntoMover_groupText(Mover mv, int iPos)
        {
            // As with Background, the inner controls are inserted at the same index after the
            // frame, so they land ahead of it.
            mv.Insert(iPos, groupText);
            rcAlign.IntoMover(mv, iPos);
            btnClr_Text.IntoMover(mv, iPos);
            btnFont_Text.IntoMover(mv, iPos);
        }
        /// <summary>
        /// Определение области под управляющими элементами группы "Frame".
        /// </summary>
        /// <returns>Указанная область.</returns>
        private RectangleF ElemsArea_groupFrame()
        {
            // The frame grows or shrinks with the list's fitted height, because the list's bounds
            // are part of the union.
            return RectangleF.Union(RectangleF.Union(checkboxShowFrame.RectAround, btnClr_Frame.RectAround), listboxFrameType.RectAround);
        }
        /// <summary>
        /// Перемещение управляющих элементов в группе "Frame".
        /// </summary>
        /// <param name="dx">Смещение по горизонтали.</param>
        /// <param name="dy">Смещение по вертикали.</param>
        private void SynchroMove_groupFrame(int dx, int dy)
        {
            // The checkbox, colour button and list are moved as one unit with their group.
            checkboxShowFrame.Move(dx, dy);
            btnClr_Frame.Move(dx, dy);
            listboxFrameType.Move(dx, dy);
        }
        /// <summary>
        /// Рисование содержимого группы "Frame".
        /// </summary>
        /// <param name="grfx">Графическая поверхность.</param>
        private void DrawElems_groupFrame(Graphics grfx)
        {
            // The list is drawn before the checkbox and the button.
            listboxFrameType.Draw(grfx);
            checkboxShowFrame.Draw(grfx);
            btnClr_Frame.Draw(grfx);
        }
        /// <summary>
        /// Включение управляющих элементов, находящихся внутри группы "Frame", в список для drag-and-drop.
        /// </summary>
        /// <param name="mv">Список для drag-and-drop.</param>
        private void IntoMover_groupFrame(Mover mv, int iPos)
        {
            // The group goes in first and its three controls after it, all at the same index, so
            // the controls precede the frame.
            mv.Insert(iPos, groupFrame);
            listboxFrameType.IntoMover(mv, iPos);
            checkboxShowFrame.IntoMover(mv, iPos);
            btnClr_Frame.IntoMover(mv, iPos);
        }
        /// <summary>
        /// Определение области под управляющими элементами группы "Cmnt".
        /// </summary>
        /// <returns>Указанная область.</returns>
        private RectangleF ElemsArea_groupCmnt()
        {
            // Only the two buttons count; the group's own spacing set adds the margin around them.
            return RectangleF.Union(btnFont_Cmnt.RectAround, btnClr_Cmnt.RectAround);
        }
        /// <summary>
        /// Перемещение управляющих элементов в группе "Cmnt".
        /// </summary>
        /// <param name="dx">Смещение по горизонтали.</param>
        /// <param name="dy">Смещение по вертикали.</param>
        private void SynchroMove_groupCmnt(int dx, int dy)
        {
            // The Comment group's two buttons are moved by the drag offset.
            btnClr_Cmnt.Move(dx, dy);
            btnFont_Cmnt.Move(dx, dy);
        }
        /// <summary>
        /// Рисование содержимого группы "Cmnt".
        /// </summary>
        /// <param name="grfx">Графическая поверхность.</param>
        private void DrawElems_groupCmnt(Graphics grfx)
        {
            // The two buttons are drawn in the order colour, then font.
            btnClr_Cmnt.Draw(grfx);
            btnFont_Cmnt.Draw(grfx);
        }
        /// <summary>
        /// Включение управляющих элементов, находящихся внутри группы "Cmnt", в список для drag-and-drop.
        /// </summary>
        /// <param name="mv">Список для drag-and-drop.</param>
        private void IntoMover_groupCmnt(Mover mv, int iPos)
        {
            // The same insertion pattern as the other groups: frame first, then its buttons at the
            // same index.
            mv.Insert(iPos, groupCmnt);
            btnClr_Cmnt.IntoMover(mv, iPos);
            btnFont_Cmnt.IntoMover(mv, iPos);
        }
        /// <summary>
        /// Создание списка для drag-and-drop.
        /// </summary>
        private void RenewMover()
        {
            // The list is rebuilt from scratch, which is needed after any element object has been
            // replaced. Each item is inserted at index 0, so the last one added,
            // checkboxAdjustHeight, ends up first and btnLogo last.
            mover.Clear();
            btnLogo.IntoMover(mover, 0);
            info.IntoMover(mover, 0);
            groupBack.IntoMover(mover, 0);
            groupText.IntoMover(mover, 0);
            groupFrame.IntoMover(mover, 0);
            groupCmnt.IntoMover(mover, 0);
            checkboxAdjustHeight.IntoMover(mover, 0);
            // Before OnLoad finishes there is nothing to repaint yet.
            if (bAfterInit)
                Invalidate();
        }
        #endregion

        #region Обработка мыши и рисование
        /// <summary>
        /// Рисование всех управляющих элементов.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics grfx= e.Graphics;
            // The painting order is the reverse of the mover list order, so items later in the
            // list are drawn first.
            btnLogo.Draw(grfx);
            info.Draw(grfx);
            groupBack.Draw(grfx);
            groupText.Draw(grfx);
            groupFrame.Draw(grfx);
            groupCmnt.Draw(grfx);
            checkboxAdjustHeight.Draw(grfx);
        }
        /// <summary>
        /// Действия при нажатии кнопки мыши.
        /// </summary>
        private void OnMouseDown(Object sender, MouseEventArgs e)
        {
            ptMouse_Down= e.Location;
            // Catch reports whether a registered object is under the cursor; which object and
            // which node are then read from the mover.
            if (mover.Catch(e.Location, e.Button))
            {
                GraphicalObject objSrc= mover.CaughtSource;
                int iNode= mover.CaughtNode;
                // Dispatch is by type. Single-instance types call their own field, while groups,
                // buttons, checkboxes and comments are remembered, because several objects share
                // each of those types.
                if (objSrc is Rectangle_SizeRange_Commented)
                    rcAlign.Press(e.Location, e.Button, iNode);
                else if (objSrc is Group_ElasticFrame)
                {
                    groupPressed= objSrc as Group_ElasticFrame;
                    groupPressed.Press(e.Location, e.Button, iNode);
                }
                else if (objSrc is Button_GR)
                {
                    btnPressed= objSrc as Button_GR;
                    btnPressed.Press(e.Location, e.Button, iNode);
                    // The repaint shows the button's pressed look right away.
                    Invalidate();
                }
                else if (objSrc is Trackbar_GR)
                    trackbar.Press(e.Location, e.Button, iNode);
                else if (objSrc is CheckBox_GR)
                {
                    checkboxPressed= objSrc as CheckBox_GR;
                    checkboxPressed.Press(e.Location, e.Button, iNode);
                }
                else if (objSrc is ListBox_GR)
                    listboxFrameType.Press(e.Location, e.Button, iNode);
                else if (objSrc is Comment_ToRectangle)
                {
                    cmntPressed= objSrc as Comment_ToRectangle;
                    cmntPressed.Press(e.Location, e.Button, iNode);
                }
                else if (objSrc is Info_Resizable)
                    info.Press(e.Location, e.Button, iNode);
            }
            // Resetting to null means the next assignment in OnMouseUp always counts as a change,
            // so ContextMenuStripChanged fires and shows the menu, even when the same menu is
            // chosen twice in a row.
            this.ContextMenuStrip= null;
        }
        /// <summary>
        /// Действия при отпускании кнопки мыши.
        /// </summary>
        private void OnMouseUp(Object sender, MouseEventArgs e)
        {
            ptMouse_Up= e.Location;
            // Press-to-release distance in pixels; up to 3 counts as a click rather than a drag,
            // so moving an element never triggers its action.
            double tau= Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
            int iSrcEvent, iNodeEvent;
            // Release returns false when nothing was caught at the press; a right click on an
            // empty place then falls through to the final else.
            if (mover.Release(out iSrcEvent, out iNodeEvent))
            {
                GraphicalObject objSrc= mover.ReleasedSource;
                long idSrc= objSrc.ID;
                if (e.Button==MouseButtons.Left)
                {
                    // btnPressed is the button remembered in OnMouseDown; a disabled button is
                    // released without any action.
                    if (objSrc is Button_GR && btnPressed.Enabled)
                    {
                        // Only a click on the button body counts; other nodes are used to move or
                        // resize it.
                        if (iNodeEvent==Button_GR.Node_Body && tau<=3)
                        {
                            if (idSrc==btnClr_Back.ID)
                                ChangeBackColor();
                            else if (idSrc==btnFont_Text.ID)
                                ChangeTextFont();
                            else if (idSrc==btnClr_Text.ID)
                                ChangeTextColor();
                            else if (idSrc==btnClr_Frame.ID)
                                ChangeFrameColor();
                            else if (idSrc==btnClr_Cmnt.ID)
                                ChangeCommentColor();
                            else if (idSrc==btnFont_Cmnt.ID)
                                ChangeCommentFont();
                            else if (idSrc== btnLogo.ID)
                                ShowAboutLibrary();
                        }
                        // The pressed look is cleared even when the click was cancelled by a drag
                        // or landed off the body.
                        btnPressed.Pressed= false;
                        RenewMover();
                    }
                    else if (objSrc is CheckBox_GR && tau<=3)
                    {
                        // The state flips first, so the branches below read the new value.
                        checkboxPressed.Checked= !checkboxPressed.Checked;
                        if (idSrc==checkboxAsAround_Back.ID)
                        {
                            btnClr_Back.Enabled= trackbar.Enabled= !checkboxAsAround_Back.Checked;
                            labelSrc.BackAsAround= checkboxAsAround_Back.Checked;
                            // Checking copies the surrounding colour into the background and moves
                            // the trackbar to its transparency. Unchecking only stores the flag
                            // and raises no Changed.
                            if (checkboxAsAround_Back.Checked)
                            {
                                labelSrc.BackColor= labelSrc.ColorAround;
                                double transparencyPercent= Auxi_Colours.Transparency(labelSrc.BackColor);
                                trackbar.Coefficient= transparencyPercent;
                                UpdateSourceForm();
                            }
                        }
                        else if (idSrc==checkboxShowFrame.ID)
                        {
                            listboxFrameType.Enabled= checkboxShowFrame.Checked;
                            btnClr_Frame.Enabled= checkboxShowFrame.Checked && labelSrc.FrameType==RectFrameType.Line;
                            labelSrc.ShowFrame= checkboxShowFrame.Checked;
                            UpdateSourceForm();
                        }
                        else
                        {
                            labelSrc.HeightAdjustmentToFont= checkboxPressed.Checked;
                            UpdateSourceForm();
                        }
                        Invalidate();
                    }
                    else if (objSrc is ListBox_GR)
                    {
                        // The listbox click is taken into account only while the frame is shown.
                        if (tau<=3 &&  listboxFrameType.Enabled && iNodeEvent==ListBox_GR.Node_Body)
                        {
                            listboxFrameType.SelectByPoint(e.Location);
                            int newIndex= listboxFrameType.SelectedIndex;
                            // The index is cast straight to the enum, which relies on the list
                            // order "Line", "Sunken".
                            labelSrc.FrameType= (RectFrameType)newIndex;
                            // Colour can be chosen only for a Line frame; the list is enabled only
                            // while the frame is shown, so this is consistent with UpdateFormView.
                            btnClr_Frame.Enabled= labelSrc.FrameType==RectFrameType.Line;
                            UpdateSourceForm();
                        }
                        Invalidate();
                    }
                    else if (objSrc is Rectangle_SizeRange_Commented && tau<=3)
                    {
                        RectangleF rcFace= rcAlign.MainElementArea;
                        float dx= rcFace.Width/3;
                        float dy= rcFace.Height/3;
                        // The release point is mapped to a cell and clamped to 0–2. For example,
                        // with a 90-pixel face (dx = 30), an X offset of 65 gives floor(2.17) = 2,
                        // and a point 2 pixels left of the face gives −1, clamped to 0.
                        int iRow= Math.Min(Math.Max(0, Convert.ToInt32(Math.Floor((ptMouse_Up.Y-rcFace.Top)/dy))), 2);
                        int iCol= Math.Min(Math.Max(0, Convert.ToInt32(Math.Floor((ptMouse_Up.X-rcFace.Left)/dx))), 2);
                        // Rows start at bit 0, 4 and 8, plus the column: row 1, column 2 gives 6.
                        int iValue= (iRow==0 ? 0: (iRow==1 ? 4: 8))+iCol;
                        // The alignment is 2 raised to that bit number: 6 gives 64, which is
                        // ContentAlignment.MiddleRight, and row 2, column 1 gives 512,
                        // BottomCenter.
                        labelSrc.ContentAlignment= (ContentAlignment)Convert.ToInt32(Math.Pow(2, iValue));
                        UpdateSourceForm();
                        Invalidate();
                    }
                }
                else if (e.Button==MouseButtons.Right && tau<=3)
                {
                    // Only groups, checkboxes, comments and the info panel have menus; a right
                    // click on other objects opens nothing.
                    if (objSrc is Group_ElasticFrame)
                        this.ContextMenuStrip= menuOnGroup;
                    else if (objSrc is CheckBox_GR)
                        this.ContextMenuStrip= menuOnCheckBox;
                    else if (objSrc is Comment_ToRectangle)
                        this.ContextMenuStrip= menuOnComment;
                    else if (objSrc is Info_Resizable)
                        this.ContextMenuStrip= menuOnInfo;
                }
            }
            else if (e.Button==MouseButtons.Right && tau<=3)
                this.ContextMenuStrip= menuOnEmpty;
        }
        /// <summary>
        /// Сообщение подписчикам об изменении настраиваемого объекта.
        /// </summary>
        private void UpdateSourceForm()
        {
            // Every edit of the label ends here; with no subscriber it does nothing.
            if (Changed!=null)
                Changed(this, new EventArgs());
        }
        /// <summary>
        /// Действия при перемещении мыши.
        /// </summary>
        private void OnMouseMove(Object sender, MouseEventArgs e)
        {
            // Move returns true while an object is being dragged; only then is anything changed or
            // repainted.
            if (mover.Move(e.Location))
            {
                GraphicalObject objSrc= mover.CaughtSource;
                int iNode= mover.CaughtNode;
                // Each step of the slider re-applies the new transparency to the current
                // background colour and raises Changed, so the owner updates live during the drag.
                if (objSrc is Trackbar_GR && iNode == Trackbar_GR.Node_Slider)
                {
                    Color tempColor= Auxi_Colours.TransparentColor(labelSrc.BackColor, trackbar.Coefficient);
                    labelSrc.BackColor= tempColor;
                    UpdateSourceForm();
                }
                Invalidate();
            }
        }
        /// <summary>
        /// Умеет обновлять состояние формы настройки перед отображением любого контекстного меню.
        /// </summary>
        /// <param name="sender">Источник события, элемент контекстного меню.</param>
        /// <param name="e">Аргументы события.</param>
        private void OnContextMenuChanged(Object sender, EventArgs e)
        {
            // Triggered by each assignment in OnMouseUp; the reset to null in OnMouseDown also
            // lands here and is skipped.
            if (this.ContextMenuStrip!=null)
            {
                // Open child tuning forms are closed first; the menu is then shown where the mouse
                // was pressed.
                CloseTuningForms();
                this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Down));
            }
        }
        #endregion

        #region Вспомогательные методы
        /// <summary>
        /// Закрытие всех форм настройки, включённых в форму.
        /// </summary>
        private void CloseTuningForms()
        {
            // Covers every element that can open its own tuning form through the "Modify..."
            // menus.
            info.CloseTuningForm();
            checkboxAsAround_Back.CloseTuningForm();
            checkboxShowFrame.CloseTuningForm();
            groupBack.CloseTuningForm();
            groupText.CloseTuningForm();
            groupFrame.CloseTuningForm();
            groupCmnt.CloseTuningForm();
            checkboxAdjustHeight.CloseTuningForm();
        }
        /// <summary>
        /// Обработка события о смене пользователем параметров настриваемого объекта.
        /// Если параметры действительно сменились, обновить состояние объекта.
        /// </summary>
        /// <param name="sender">Источник - настраиваемый объект.</param>
        /// <param name="ea">Аргументы, несущие старое значение параметров.</param>
        void ParamsChanged(Object sender, EventArgs ea)
        {
            UpdateAllGroups();
            Invalidate();
        }
        /// <summary>
        /// Сообщение всем группам о смене параметров внутренних шрифтов.
        /// </summary>
        private void UpdateAllGroups()
        {
            // Each group recomputes its frame from its delegates after its inner elements changed
            // size.
            groupBack.Update();
            groupText.Update();
            groupFrame.Update();
            groupCmnt.Update();
        }
        #endregion

        #region Обработка событий от управляющих элементов
        /// <summary>
        /// Сообщает форме-владельцу о том, что изменился цвет фона.
        /// </summary>
        private void ChangeBackColor()
        {
            // The dialog starts at the current colour. The chosen colour then gets the trackbar's
            // transparency, so picking a colour keeps the chosen transparency.
            ColorDialog clrDiag= new ColorDialog();
            clrDiag.Color= labelSrc.BackColor;
            if (clrDiag.ShowDialog()==DialogResult.OK)
            {
                Color tempColor= clrDiag.Color;
                tempColor= Auxi_Colours.TransparentColor(tempColor, trackbar.Coefficient);
                labelSrc.BackColor= tempColor;
                UpdateSourceForm();
            }
        }
        /// <summary>
        /// Сообщает форме-владельцу о том, что изменился цвет текста.
        /// </summary>
        private void ChangeTextColor()
        {
            // Cancelling any of these dialogs leaves the label unchanged and raises nothing.
            ColorDialog clrDiag= new ColorDialog();
            clrDiag.Color= labelSrc.TextColor;
            if (clrDiag.ShowDialog()==DialogResult.OK)
            {
                labelSrc.TextColor= clrDiag.Color;
                UpdateSourceForm();
            }
        }
        /// <summary>
        /// Сообщает форме-владельцу о том, что изменился цвет рамки.
        /// </summary>
        private void ChangeFrameColor()
        {
            ColorDialog clrDiag= new ColorDialog();
            clrDiag.Color= labelSrc.LineColor;
            if (clrDiag.ShowDialog()==DialogResult.OK)
            {
                labelSrc.LineColor= clrDiag.Color;
                UpdateSourceForm();
            }
        }
        /// <summary>
        /// Сообщает форме-владельцу о том, что изменился шрифт текста.
        /// </summary>
        private void ChangeTextFont()
        {
            FontDialog fntDiag= new FontDialog();
            // The dialog starts from the label's current font.
            fntDiag.Font= labelSrc.LabelFont;
            if (fntDiag.ShowDialog()==DialogResult.OK)
            {
                labelSrc.LabelFont= fntDiag.Font;
                UpdateSourceForm();
            }
        }
        /// <summary>
        /// Сообщает форме-владельцу о том, что изменился цвет выделенного фрагмента текста.
        /// </summary>
        private void ChangeCommentColor()
        {
            ColorDialog clrDiag= new ColorDialog();
            // Reached only while the comment exists, since its buttons are disabled otherwise.
            clrDiag.Color= labelSrc.Comment.Color;
            if (clrDiag.ShowDialog()==DialogResult.OK)
            {
                labelSrc.Comment.Color= clrDiag.Color;
                UpdateSourceForm();
            }
        }
        /// <summary>
        /// Сообщает форме-владельцу о том, что изменился шрифт выделенного фрагмента текста.
        /// </summary>
        private void ChangeCommentFont()
        {
            FontDialog fntDiag= new FontDialog();
            fntDiag.Font= labelSrc.Comment.Font;
            if (fntDiag.ShowDialog()==DialogResult.OK)
            {
                labelSrc.Comment.Font= fntDiag.Font;
                UpdateSourceForm();
            }
        }
        /// <summary>
        /// Вывод в диалог информации о библиотеке.
        /// </summary>
        private void ShowAboutLibrary()
        {
            // The dialog opens at the logo's centre, converted to screen coordinates.
            Form_AboutLibrary frm= new Form_AboutLibrary(this.PointToScreen(Point.Round(Auxi_Geometry.Middle(btnLogo.MainElementArea))));
            frm.ShowDialog();
        }
        #endregion

        #region Обработка команд меню
        private void Click_miModify_Group(object sender, EventArgs e)
        {
            // groupPressed is the group caught by the right-button press that opened this menu;
            // the child form opens at the release point.
            groupPressed.Modify(ParamsChanged, this.PointToScreen(ptMouse_Up));
        }
        private void Click_miDefaultView_Group(object sender, EventArgs e)
        {
            // The group is rebuilt in place at its current corner. The final else covers the
            // Comment group. The new objects replace the old ones, so RenewMover must follow.
            long idSrcEvent= groupPressed.ID;
            PointF ptPos= groupPressed.Location;
            if (idSrcEvent==groupBack.ID)
                DefaultView_groupBack(ptPos);
            else if (idSrcEvent==groupText.ID)
                DefaultView_groupText(ptPos);
            else if (idSrcEvent==groupFrame.ID)
                DefaultView_groupFrame(ptPos);
            else
                DefaultView_groupCmnt(ptPos);
            RenewMover();
        }
        private void Click_miModify_CheckBox(object sender, EventArgs e)
        {
            // checkboxPressed is the checkbox caught by the same right click.
            checkboxPressed.Modify(ParamsChanged, this.PointToScreen(ptMouse_Up));
        }
        private void Click_miFont_Cmnt(object sender, EventArgs e)
        {
            // Changes the font of the comment that was clicked, not the label's. Only the
            // Background and Text groups are re-measured, since those hold comments.
            FontDialog fntDiag= new FontDialog();
            fntDiag.Font= cmntPressed.Font;
            if (fntDiag.ShowDialog()==DialogResult.OK)
            {
                cmntPressed.Font= fntDiag.Font;
                groupBack.Update();
                groupText.Update();
                Invalidate();
            }
        }
        private void Click_miColor_Cmnt(object sender, EventArgs e)
        {
            ColorDialog clrDiag= new ColorDialog();
            clrDiag.Color= cmntPressed.Color;
            if (clrDiag.ShowDialog()==DialogResult.OK)
            {
                // Colour does not change sizes, so a repaint is enough.
                cmntPressed.Color= clrDiag.Color;
                Invalidate();
            }
        }
        private void Click_miModify_Info(object sender, EventArgs e)
        {
            // The info panel opens its own tuning form at the release point.
            info.Modify(ParamsChanged, this.PointToScreen(ptMouse_Up));
        }
        private void Click_miFont(object sender, EventArgs e)
        {
            FontDialog fntDiag= new FontDialog();
            fntDiag.Font= this.fntSelected;
            if (fntDiag.ShowDialog()==DialogResult.OK)
            {
                // The title font is derived again first, then the new font is pushed to every
                // text-bearing element. The groups are then re-measured so their frames fit the
                // new text sizes.
                fntSelected= fntDiag.Font;
                FontTitleDefault();
                info.Font= fntSelected;
                trackbar.CommentsFont= fntSelected;
                checkboxAsAround_Back.Font= fntSelected;
                groupBack.TitleFont= fntSelected;
                groupText.TitleFont= fntSelected;
                rcAlign.Comment.Font= fntSelected;
                groupFrame.TitleFont= fntSelected;                
                checkboxShowFrame.Font= fntSelected;
                listboxFrameType.Font= fntSelected;
                groupCmnt.TitleFont= fntSelected;
                UpdateAllGroups();
                checkboxAdjustHeight.Font= fntSelected;
                Invalidate();
            }
        }
        private void Click_miDefaultView_Form(object sender, EventArgs e)
        {
            // The whole layout is rebuilt as on a first run, synced with the label and registered
            // again; the form also takes the default client size.
            DefaultView();
            UpdateFormView();
            RenewMover();
        }
        #endregion

        #region Работа с рееcтром
        /// <summary>
        /// Размещение данных формы в реестре.
        /// </summary>
        private void SaveIntoRegistry()
        {
            // The subkey path is built from the executable plus this form's own name, under the
            // current user.
            string path= Auxi_DLL_Internal.PathDefinedByExecutable()+ strAddRegKey;
            RegistryKey pathKey= null;
            try
            {
                pathKey= Registry.CurrentUser.CreateSubKey(path);
                if (pathKey!=null)
                {
                    {
                        // The multi-string holds six entries: version, client width and height,
                        // font name, font size in points and font style as an integer.
                        // RestoreFromRegistry expects exactly this order and count.
                        pathKey.SetValue("Main", new String[]{m_version.ToString(), ClientSize.Width.ToString(),
                        ClientSize.Height.ToString(), fntSelected.Name, fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString()}, RegistryValueKind.MultiString);
                    }
                    // Each element writes its own state under its own name; the same names must be
                    // used when reading it back.
                    info.IntoRegistry(pathKey, "Info");
                    groupBack.IntoRegistry(pathKey, "groupBack");
                    btnClr_Back.IntoRegistry(pathKey, "btnClr_Back");
                    trackbar.IntoRegistry(pathKey, "trackbar");
                    checkboxAsAround_Back.IntoRegistry(pathKey, "checkboxBackAsAround");
                    groupText.IntoRegistry(pathKey, "groupText");
                    btnFont_Text.IntoRegistry(pathKey, "btnFont_Text");
                    btnClr_Text.IntoRegistry(pathKey, "btnClr_Text");
                    rcAlign.IntoRegistry(pathKey, "rcAlign");
                    groupFrame.IntoRegistry(pathKey, "groupFrame");
                    checkboxShowFrame.IntoRegistry(pathKey, "checkboxShowFrame");
                    listboxFrameType.IntoRegistry(pathKey, "listboxFrameType");
                    btnClr_Frame.IntoRegistry(pathKey, "btnClr_Frame");
                    groupCmnt.IntoRegistry(pathKey, "groupCmnt");
                    btnClr_Cmnt.IntoRegistry(pathKey, "btnClr_Cmnt");
                    btnFont_Cmnt.IntoRegistry(pathKey, "btnFont_Cmnt");
                    checkboxAdjustHeight.IntoRegistry(pathKey, "checkboxAdjustHeight");
                }
            }
            catch (Exception) {}
            finally
            {
                // The key is closed on every path, including after an exception.
                if (pathKey!=null)
                    pathKey.Close();
            }
        }
        /// <summary>
        /// Восстановление состояния формы из реестра.
        /// </summary>
        private void RestoreFromRegistry()
        {
            string path= Auxi_DLL_Internal.PathDefinedByExecutable()+ strAddRegKey;
            RegistryKey pathKey= null;
            try
            {
                // Opened read-only; a missing key leaves the form to DefaultView.
                pathKey= Registry.CurrentUser.OpenSubKey(path);
                if (pathKey!=null)
                {
                    string[] arMain= (string[])pathKey.GetValue("Main");
                    // Anything other than six entries headed by the current m_version is ignored,
                    // so the layout is rebuilt by default.
                    if (arMain!=null && arMain.Length==6 && Convert.ToInt32(arMain[0])==m_version)
                    {
                        this.ClientSize= Auxi_Convert.ToSize(arMain, 1);
                        // A font that cannot be rebuilt keeps the current one.
                        fntSelected= Auxi_Convert.ToFont(arMain, 3) ?? fntSelected;
                        info= Info_Resizable.FromRegistry(this, mover, pathKey, "Info");
                        checkboxAdjustHeight= CheckBox_GR.FromRegistry(this, mover, pathKey, "checkboxAdjustHeight");
                        // Any early return leaves bRestored false; DefaultView then builds every
                        // control again, replacing the partly restored ones.
                        if (info==null || fntSelected==null || checkboxAdjustHeight==null)
                            return;
                        // Run after the font is read, so group titles follow the restored font.
                        FontTitleDefault();
                        btnClr_Back= Button_Drawing.FromRegistry(this, mover, pathKey, "btnClr_Back", Auxi_Drawing.ButtonTop_Rainbow);
                        trackbar= Trackbar_GR.FromRegistry(this, mover, pathKey, "trackbar");
                        checkboxAsAround_Back= CheckBox_GR.FromRegistry(this, mover, pathKey, "checkboxBackAsAround");
                        if (btnClr_Back==null || trackbar==null || checkboxAsAround_Back==null)
                            return;
                        // A group is restored only after its inner controls, because its delegates
                        // read those fields.
                        groupBack= Group_ElasticFrame.FromRegistry(this, mover, pathKey, "groupBack", ElemsArea_groupBack, DrawElems_groupBack, SynchroMove_groupBack, IntoMover_groupBack);
                        if (groupBack==null)
                            return;
                        btnFont_Text= Button_Drawing.FromRegistry(this, mover, pathKey, "btnFont_Text", Auxi_Drawing.ButtonTop_Letters);
                        btnClr_Text= Button_Drawing.FromRegistry(this, mover, pathKey, "btnClr_Text", Auxi_Drawing.ButtonTop_Rainbow);
                        rcAlign= Rectangle_SizeRange_Commented.FromRegistry(this, mover, pathKey, "rcAlign", Fill_rcAlign);
                        if (btnFont_Text==null || btnClr_Text==null || rcAlign==null)
                            return;
                        groupText= Group_ElasticFrame.FromRegistry(this, mover, pathKey, "groupText", ElemsArea_groupText, DrawElems_groupText, SynchroMove_groupText, IntoMover_groupText);
                        if (groupText== null)
                            return;
                        checkboxShowFrame= CheckBox_GR.FromRegistry(this, mover, pathKey, "checkboxShowFrame");
                        listboxFrameType= ListBox_GR.FromRegistry(this, mover, pathKey, "listboxFrameType");
                        btnClr_Frame= Button_Drawing.FromRegistry(this, mover, pathKey, "btnClr_Frame", Auxi_Drawing.ButtonTop_Rainbow);
                        if (checkboxShowFrame==null || listboxFrameType==null || btnClr_Frame==null)
                            return;
                        groupFrame= Group_ElasticFrame.FromRegistry(this, mover, pathKey, "groupFrame", ElemsArea_groupFrame, DrawElems_groupFrame, SynchroMove_groupFrame, IntoMover_groupFrame);
                        if (groupFrame==null)
                            return;
                        btnFont_Cmnt= Button_Drawing.FromRegistry(this, mover, pathKey, "btnFont_Cmnt", Auxi_Drawing.ButtonTop_Letters);
                        btnClr_Cmnt= Button_Drawing.FromRegistry(this, mover, pathKey, "btnClr_Cmnt", Auxi_Drawing.ButtonTop_Rainbow);
                        groupCmnt= Group_ElasticFrame.FromRegistry(this, mover, pathKey, "groupCmnt", ElemsArea_groupCmnt, DrawElems_groupCmnt, SynchroMove_groupCmnt, IntoMover_groupCmnt);
                        if (groupCmnt==null)
                            return;
                        // Reached only after all four groups are restored.
                        bRestored= true;
                    }
                }
            }
            catch (Exception) {}
            finally
            {
                if (pathKey!=null)
                    pathKey.Close();
            }
        }
        #endregion

        #region Стандартные методы
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the container that owns the context menus.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the five context menus and their items and connects each item's Click handler.
        /// It also sets the form's fixed properties, enables double buffering so drawing does not
        /// flicker, and subscribes the form's load, mouse, paint, resize, menu-change and closing
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuOnGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Group = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView_Group = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnCheckBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_CheckBox = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnComment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.miColor_Cmnt = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnGroup.SuspendLayout();
            this.menuOnCheckBox.SuspendLayout();
            this.menuOnInfo.SuspendLayout();
            this.menuOnComment.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuOnGroup
            // 
            this.menuOnGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Group,
            this.toolStripSeparator3,
            this.miDefaultView_Group});
            this.menuOnGroup.Name = "menuOnGroup";
            this.menuOnGroup.ShowImageMargin = false;
            this.menuOnGroup.Size = new System.Drawing.Size(200, 54);
            // 
            // miModify_Group
            // 
            this.miModify_Group.Name = "miModify_Group";
            this.miModify_Group.Size = new System.Drawing.Size(199, 22);
            this.miModify_Group.Text = "Modify...";
            this.miModify_Group.Click += new System.EventHandler(this.Click_miModify_Group);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(196, 6);
            // 
            // miDefaultView_Group
            // 
            this.miDefaultView_Group.Name = "miDefaultView_Group";
            this.miDefaultView_Group.Size = new System.Drawing.Size(199, 22);
            this.miDefaultView_Group.Text = "Default view (group)";
            this.miDefaultView_Group.Click += new System.EventHandler(this.Click_miDefaultView_Group);
            // 
            // menuOnCheckBox
            // 
            this.menuOnCheckBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_CheckBox});
            this.menuOnCheckBox.Name = "menuOnCheckBox";
            this.menuOnCheckBox.ShowImageMargin = false;
            this.menuOnCheckBox.Size = new System.Drawing.Size(125, 26);
            // 
            // miModify_CheckBox
            // 
            this.miModify_CheckBox.Name = "miModify_CheckBox";
            this.miModify_CheckBox.Size = new System.Drawing.Size(124, 22);
            this.miModify_CheckBox.Text = "Modify...";
            this.miModify_CheckBox.Click += new System.EventHandler(this.Click_miModify_CheckBox);
            // 
            // menuOnInfo
            // 
            this.menuOnInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Info});
            this.menuOnInfo.Name = "menuOnInfo";
            this.menuOnInfo.ShowImageMargin = false;
            this.menuOnInfo.Size = new System.Drawing.Size(125, 26);
            // 
            // miModify_Info
            // 
            this.miModify_Info.Name = "miModify_Info";
            this.miModify_Info.Size = new System.Drawing.Size(124, 22);
            this.miModify_Info.Text = "Modify...";
            this.miModify_Info.Click += new System.EventHandler(this.Click_miModify_Info);
            // 
            // menuOnComment
            // 
            this.menuOnComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont_Cmnt,
            this.miColor_Cmnt});
            this.menuOnComment.Name = "menuOnCmnt";
            this.menuOnComment.ShowImageMargin = false;
            this.menuOnComment.Size = new System.Drawing.Size(114, 48);
            // 
            // miFont_Cmnt
            // 
            this.miFont_Cmnt.Name = "miFont_Cmnt";
            this.miFont_Cmnt.Size = new System.Drawing.Size(113, 22);
            this.miFont_Cmnt.Text = "Font...";
            this.miFont_Cmnt.Click += new System.EventHandler(this.Click_miFont_Cmnt);
            // 
            // miColor_Cmnt
            // 
            this.miColor_Cmnt.Name = "miColor_Cmnt";
            this.miColor_Cmnt.Size = new System.Drawing.Size(113, 22);
            this.miColor_Cmnt.Text = "Color...";
            this.miColor_Cmnt.Click += new System.EventHandler(this.Click_miColor_Cmnt);
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.toolStripSeparator1,
            this.miDefaultView});
            this.menuOnEmpty.Name = "menuOnEmpty";
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size(146, 76);
            // 
            // miFont
            // 
            this.miFont.Name = "miFont";
            this.miFont.Size = new System.Drawing.Size(145, 22);
            this.miFont.Text = "Font...";
            this.miFont.Click += new System.EventHandler(this.Click_miFont);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(142, 6);
            // 
            // miDefaultView
            // 
            this.miDefaultView.Name = "miDefaultView";
            this.miDefaultView.Size = new System.Drawing.Size(145, 22);
            this.miDefaultView.Text = "Default view";
            this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView_Form);
            // 
            // Form_Tuning_Label
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(666, 426);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Tuning_Label";
            this.ShowIcon = false;
            this.Text = "Label tuning";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.ClientSizeChanged += new System.EventHandler(this.OnClientSizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnGroup.ResumeLayout(false);
            this.menuOnCheckBox.ResumeLayout(false);
            this.menuOnInfo.ResumeLayout(false);
            this.menuOnComment.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
