/*
 * Simulates a light ray sent from a movable flashlight and reflected by movable plane mirrors, and
 * lists the route in a table. Mouse events go to a MoveGraphLibrary mover, which catches, drags
 * and releases the registered objects. On release, OnMouseUp checks the new placement for
 * overlaps, puts back the stored position when there is one, and then calls RayRoute, which
 * rebuilds ptsRay and the listRay table. The selected index of listElements links the positioning
 * readout, iMirrorSelected and the menus: index 0 is the flashlight and index k+1 is mirror k. The
 * scene is saved to the current user's registry on closing and read back on loading; it can also
 * be kept as named registry views or as binary files, and RenewMover must run whenever objects are
 * replaced, added or removed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace UserDrivenApplications {
  /// <summary>
  /// Задача: система плоских зеркал.
  /// Здесь рассматриваются только зеркала, которые можно поворачивать в плоскости Oxy.
  /// Зеркала пронумерованы, при нажатии клавиши мыши левой кнопкой выделяется зеркало.
  /// При перетаскивании зеркало перемещается параллельно. Если зеркало выделено и после этого
  /// нажимается клавиша мыши правой кнопкой, то меню показываемое на экране относится к этому
  /// выделенному зеркалу.
  /// Корректно поведение описано в методах
  ///       OnMouseDown(), OnMouseMove(), OnMouseUp()
  /// Перемещение зеркала не может привести к касанию им источника - контролируется методом
  /// Mirror_ForbiddenPlacement() (вызывается из OnMouseUp()). Контроль предлагаемого касания
  /// вершин или сторон зеркала осуществлятся методом Auxi_Geometry.Crossing_Polylines().
  /// Если касание есть, то восстанавливется положение, которое было до предложенного перемещения.
  /// При таком способе корректировки положения зеркала система
  /// делает впечатление непроницаемой рамки.
  ///
  /// Ориентация зеркала изменяется из окна "Positioning" или командами меню; при недопустимом
  /// повороте из меню выдается сообщение (например, в методе Click_miSetAngle_Mirror()).
  ///
  /// В окне предусмотрен главного меню.
  /// </summary>
  public partial class Form_Mirrors_Plane : Form {
    // =================== Элементы
    // Шрифты
    private Font fntSelected;
    // Один из элементов для копирования
    Mirror_Plane mirrorSample;
    // Управление перемещениями
    private MoveGraphLibrary.Mover mover;
    // Элементы конфигурации
    private int iMirrorSelected;
    /// <summary>
    /// Set in OnMouseDown when a mirror is caught; every handler of the mirror context menu acts on
    /// it, so it keeps pointing at the last pressed mirror until another mirror is pressed.
    /// </summary>
    private Mirror_Plane mirrorPressed;
    /// <summary>
    /// Prefix for the subkey of a named view; the view name is appended to it. Because it starts
    /// with the same text as strAddRegKey, every named view becomes a child key of the session key.
    /// </summary>
    private const string strAddRegKey_forViews = "Form_Mirrors_Plane\\View_";
    /// <summary>
    /// Pushed into each mirror's Rotatable in DefaultView, Click_miRotatableMirrors and
    /// Click_miAddMirror, and written to both the registry and the binary file.
    /// </summary>
    bool bRotatableMirrors = true;
    // При перетаскивании
    private MoveGraphLibrary.Button_Uni btnPressed;
    /// <summary>
    /// Last pressed list view; Click_miModify_ListView opens its tuning form.
    /// </summary>
    private MoveGraphLibrary.ListView_Uni listviewPressed;
    /// <summary>
    /// Last pressed comment; the font, color and orientation items of the comment menu change it.
    /// </summary>
    private MoveGraphLibrary.Comment_toRectangle_Uni cmntPressed;
    // Координаты мыши при нажатии и отпускании.
    private Point ptMouse_Down, ptMouse_Up;

    // === Реальная конфигурация

    /// <summary>
    /// Источник света.
    /// </summary>
    Flashlight m_source;
    // Зеркала
    List<Mirror_Plane> m_mirrors = new List<Mirror_Plane>();

    // Таблица для контроля
    MoveGraphLibrary.ListView_Uni listRay;
    /// <summary>
    /// Vertices of the ray route. Point 0 is the flashlight's RaySource, each following point is a
    /// touch point, and the last point may be a far end when nothing is hit. RayRoute rebuilds it,
    /// and OnMouseMove empties it while the ray source lies inside a mirror.
    /// </summary>
    List<PointF> ptsRay = new List<PointF>();
    /// <summary>
    /// Flat row-major cell texts for listRay, five per row to match strListHeads. The length cell
    /// that ends a row is only added when the next touch point is found, so one row is written
    /// across two passes of the RayRoute loop.
    /// </summary>
    List<string> strWay = new List<string>();
    /// <summary>
    /// The number of headers fixes listRay.ColumnsNumber, which Fill_listRay uses to pad strWay
    /// into full rows.
    /// </summary>
    string[] strListHeads = new string[] { " Object", " Point\n (touch)", " Angle\n (object)",
      " Angle\n (outgoing ray)", " Length\n (next leg)" };

    // Управление позиционированием
    MoveGraphLibrary.Group_Uni m_group;
    /// <summary>
    /// Control with a draggable angle spot, four arrow buttons and a small list of coordinates.
    /// Dragging its spot copies SpotAngle into the selected object in OnMouseMove.
    /// </summary>
    MoveGraphLibrary.PositionAdjustment_Uni m_positioning;
    /// <summary>
    /// Item 0 is always "Flash-light" and item k+1 is mirror k, so every change to m_mirrors must
    /// change this list at the same index.
    /// </summary>
    MoveGraphLibrary.ListBox_Uni listElements;

    /// <summary>
    /// Length in pixels of the sample mirror, the four default mirrors and each mirror added from
    /// the menu.
    /// </summary>
    float lenMirror_default = 60f;

    Pen penRay = new Pen(Color.Red);
    /// <summary>
    /// Side length in pixels of the arrowheads drawn on ray legs.
    /// </summary>
    double sideTriangle = 12;
    bool bDirectionMarks = true, bMarkSelectedPoint = true, bShowNames = true;
    Pen penMarkSelectedPoint;
    /// <summary>
    /// Length of the probe segment cast by RayRoute. Crossings at or beyond it count as no hit, and
    /// the route then ends at a point lenLong + 1 away and is marked "Unlimited".
    /// </summary>
    double lenLong = 5000;
    // Сетка
    bool bShowGrid = true;
    Pen penGrid = new Pen(Color.DarkGray);
    /// <summary>
    /// Fills the arrowheads and must be given penRay.Color after any change of ray color; OnLoad,
    /// Click_miColor_Ray and Click_miDefaultView do this.
    /// </summary>
    SolidBrush brushTriangles;

    // Система двойного восстановления видов
    string strCurViewName = "";
    /// <summary>
    /// Names of the registry views. Save As and Rename insert each name at its sorted place, so the
    /// list stays in ascending order.
    /// </summary>
    List<string> m_viewNames = new List<string>();

    /// <summary>
    /// Index into Auxi_Common.strAlphabet for the name of the next mirror. It wraps modulo the
    /// alphabet length, so names repeat after a full cycle.
    /// </summary>
    int iNew;
    /// <summary>
    /// Filled in Opening_menuOnEmpty and read by Click_miReverseRoute; the values are only valid
    /// when that menu opening enabled the Reverse route item.
    /// </summary>
    double angleReverse;
    PointF ptReverse;
    /// <summary>
    /// bAfterInit keeps RenewMover from invalidating during OnLoad. bRestored becomes true only
    /// when RestoreView gets through every step.
    /// </summary>
    bool bAfterInit = false, bRestored = false;

    public Form_Mirrors_Plane() {
      InitializeComponent();
      // Adds a Rename item at index 5 of the View menu, right after Save As.
      // DropDownOpening_miView finds it by the name "miRename_View", so that name must stay as it
      // is.
      miView.DropDownItems.Insert(5, new ToolStripMenuItem("Rename...", null, Click_miRename_View, "miRename_View"));

      // The mover has to exist before any element, because every element constructor below takes
      // it.
      mover = new MoveGraphLibrary.Mover(this);
      fntSelected = this.Font;

      brushTriangles = new SolidBrush(penRay.Color);
      penMarkSelectedPoint = new Pen(Color.Green, 3);

      // A sample is made here so that mirror visual parameters exist even if the registry supplies
      // none.
      SetMirrorSample();
    }
    /// <summary>
    /// Order matters: restore, then fall back to defaults, then fill the readout, route the ray and
    /// register everything with the mover. bAfterInit is set last, so the RenewMover call here does
    /// not invalidate.
    /// </summary>
    private void OnLoad(object sender, System.EventArgs e) {
      RestoreFromRegistry();
      // RestoreView can replace mirrorSample with the result of FromRegistry, which may be null,
      // so a fresh sample is created when that happens.
      if (mirrorSample == null) {
        SetMirrorSample();
        mirrorSample.ShowName = bShowNames;
      }
      // bRestored stays false when a restore step fails partway, and DefaultView then rebuilds the
      // mirrors, source, table and group.
      if (!bRestored) DefaultView();

      FillPositioning();
      // Converts the list index to a mirror index: -1 and 0 (the flashlight) both give -1, and k+1
      // gives k.
      iMirrorSelected = (listElements.SelectedIndex > 0 ?  listElements.SelectedIndex - 1: -1);

      brushTriangles.Color = penRay.Color;

      RayRoute();
      RenewMover();

      bAfterInit = true;
    }
    /// <summary>
    /// Tuning forms are closed before the session view is written under the base key by
    /// SaveView("").
    /// </summary>
    private void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
      CloseTuningForms();
      SaveIntoRegistry();
    }
    // Еще на стадии подготовки
    private void SetMirrorSample() {
      // Only the visual parameters of the sample are used, so its position at (40, 40) has no
      // effect on the scene.
      float a = 40, b = 40;
      mirrorSample = new Mirror_Plane(this, mover,
        new PointF(a, b), new PointF(a + lenMirror_default, b), "Sample");
    }
    // Внешний вид по умолчанию
    private void DefaultView() {
      // Resets the display flags and the name counter, so the default mirrors are named from the
      // start of the alphabet.
      bDirectionMarks = true;
      bShowNames = true;
      bShowGrid = true; penGrid = new Pen(Color.DarkGray);
      iNew = 0;

      m_mirrors.Clear();

      // Four horizontal mirrors in a row, 60 px below the menu height. With a length of 60 and a
      // gap of 30 their left ends are at x = 30, 120, 210 and 300.
      float xLeft = 30, delta = 30, yTop = SystemInformation.MenuHeight + 60, xPos;
      Color colFill = Color.CornflowerBlue;
      for (int i = 0; i < 4; ++i) {
        xPos = xLeft + i * (lenMirror_default + delta);
        Mirror_Plane mirror = new Mirror_Plane(this, mover,
          new PointF(xPos, yTop), new PointF(xPos + lenMirror_default, yTop),
          MoveGraphLibrary.Auxi_Common.strAlphabet[iNew], colFill);
        iNew = (iNew + 1) % MoveGraphLibrary.Auxi_Common.strAlphabet.Length;
        mirror.Rotatable = bRotatableMirrors;
        m_mirrors.Add(mirror);
      }

      // The last argument is an angle in degrees, as the call in Opening_menuOnEmpty shows by
      // passing RadianToDegree there.
      m_source = new Flashlight(this, mover, new PointF(150, 450), 16);

      // The table goes to the right of the mirrors, and the group is placed below it, left-aligned
      // with it at y = 460.
      DefaultView_listRay(new PointF(530, yTop));
      DefaultView_group(new PointF(listRay.Left, 460));

      // The client area is sized to hold the table and the group with a 40 px margin to the right
      // and below.
      ClientSize = Size.Round(new SizeF(
        Math.Max(listRay.Right, m_group.Right) + 40,
        m_group.Bottom + 40));
    }
    /// <summary>
    /// Column widths are the measured header widths plus 6, with the first two columns scaled by
    /// 1.5. For headers measuring 50, 40, 60, 70 and 60 the widths are 84, 69, 66, 76 and 66, and
    /// the table is 361 + 20 = 381 wide.
    /// </summary>
    private void DefaultView_listRay(PointF ptLT) {
      // Таблица
      Font fnt = new Font(fntSelected.FontFamily, fntSelected.SizeInPoints, FontStyle.Italic);
      SizeF[] szs = MoveGraphLibrary.Auxi_Geometry.Strings_Measure(this, strListHeads, fnt);
      float[] widthes = new float[szs.Length];
      int i;
      for (i = 0; i < widthes.Length; ++i) widthes[i] = szs[i].Width + 6;
      widthes[0] *= 1.5f; widthes[1] *= 1.5f;
      float width = 0;
      for (i = 0; i < widthes.Length; ++i) width += widthes[i];
      width += 20;
      listRay = new MoveGraphLibrary.ListView_Uni(this, mover,
        new RectangleF(ptLT.X, ptLT.Y, width, 160), strListHeads, fnt, null, fntSelected, -1);
      // The computed widths are applied after construction, which overrides whatever widths the
      // constructor chose.
      for (i = 0; i < widthes.Length; ++i) listRay.SetColumnWidth(i, widthes[i]);

      listRay.DefaultHeadTextColor = false; listRay.HeadTextColor = Color.Blue;

      // Labels the table "Ray" on its west side in the ray color; this label is the comment object
      // handled by menuOnComment.
      listRay.SetComment(
        MoveGraphLibrary.Side.W, MoveGraphLibrary.SideAlignment.Center, 3,
        "Ray", fntSelected, 0, penRay.Color);
    }
    /// <summary>
    /// Builds the positioning control at a fixed point, then the element list to its left, spanning
    /// from the top of the Up button to the bottom of the Down button. It wraps both in a group
    /// frame inflated by 16 px and finally moves the group to ptLT.
    /// </summary>
    private void DefaultView_group(PointF ptLT) {
      RectangleF rcInside = new RectangleF(500, 500, 100, 100);

      m_positioning = new MoveGraphLibrary.PositionAdjustment_Uni(
          this, mover, new PointF(600, 400),
          m_source.Angle_Degree, Color.Blue, fntSelected, rcInside);

      List<string> items = new List<string>();
      items.Add("Flash-light");
      for (int i = 0; i < m_mirrors.Count; ++i) items.Add("Mirror " + m_mirrors[i].Name);
      int iLongest;
      float width = MoveGraphLibrary.Auxi_Geometry.Strings_MeasureLongest(this,
        items.ToArray(), fntSelected, out iLongest).Width + 20;

      float height = m_positioning.Button_Down.Bottom - m_positioning.Button_Up.Top;

      // Selects mirror 0, which is list item 1.
      iMirrorSelected = 0;
      listElements = new MoveGraphLibrary.ListBox_Uni(this, mover,
        new RectangleF(m_positioning.RectAround.Left - (width + 16),
                           m_positioning.Button_Up.Top, width, height),
        items, fntSelected, iMirrorSelected + 1, rcInside);
      // FillPositioning needs both m_positioning and listElements, so it can only run after both
      // exist.
      FillPositioning();

      // The frame is made to contain both parts plus a 16 px margin before the group is created.
      RectangleF rcParts = RectangleF.Union(
        listElements.RectAround, m_positioning.RectAround);
      rcParts.Inflate(16, 16);

      m_group = new MoveGraphLibrary.Group_Uni(this, mover, rcParts, "Positioning",
        ElemsArea_group, DrawElems_group, SynchroMove_group,
        FrameChanged_group, IntoMover_group);
      m_group.BackColor_Customized = Color.LightCyan; m_group.BackAsAround = false;

      // The parts were built at fixed coordinates, so the group is built around them first and
      // only then moved to ptLT.
      m_group.Location = ptLT;
    }
    /// <summary>
    /// The five methods below are the callbacks given to the group, and each one applies to both
    /// inner parts: the positioning control and the element list.
    /// </summary>
    private RectangleF ElemsArea_group() {
      return RectangleF.Union(m_positioning.RectAround, listElements.RectAround);
    }
    private void SynchroMove_group(int dx, int dy) {
      m_positioning.Move(dx, dy);
      listElements.Move(dx, dy);
    }
    private void DrawElems_group(Graphics grfx) {
      m_positioning.Draw(grfx);
      listElements.Draw(grfx);
    }
    /// <summary>
    /// Sets the new frame as the area of limit for both parts, replacing the rcInside rectangle
    /// they were built with.
    /// </summary>
    private void FrameChanged_group(RectangleF rc) {
      m_positioning.AreaOfLimit = rc;
      listElements.AreaOfLimit = rc;
    }
    /// <summary>
    /// Registers the group and then both of its parts at the same position, so the mover sees the
    /// group's contents together with it.
    /// </summary>
    private void IntoMover_group(MoveGraphLibrary.Mover mv, int iPos) {
      mv.Insert(iPos, m_group);
      m_positioning.IntoMover(mv, iPos);
      listElements.IntoMover(mv, iPos);
    }
    /// <summary>
    /// Rewrites all three rows of the readout (label and value) for the current list selection:
    /// blank for none, point S and angle for the flashlight, points A and B and angle for a mirror.
    /// The spot angle is set to match, and unlike UpdatePositioning it does not invalidate.
    /// </summary>
    private void FillPositioning() {
      if (listElements.SelectedIndex == -1) {
        m_positioning.List.Header(0, "Nothing");
        m_positioning.List.RenewText(" ", " ", " ", " ", " ", " ");
        return;
      }
      if (listElements.SelectedIndex == 0) {
        m_positioning.List.Header(0, "Light");
        m_positioning.List.RenewText(
          "Point S", MoveGraphLibrary.Auxi_Convert.PointToStr(m_source.RaySource), " ", " ",
          "Angle", m_source.Angle_Degree.ToString("F1"));
        m_positioning.SpotAngle = m_source.Angle;
        return;
      }
      int iMirror = listElements.SelectedIndex - 1;
      Mirror_Plane mirrorCur = m_mirrors[iMirror];
      m_positioning.List.Header(0, "Mirror " + mirrorCur.Name);
      m_positioning.List.RenewText(
        "Point A", MoveGraphLibrary.Auxi_Convert.PointToStr(mirrorCur.Corners[0]),
        "Point B", MoveGraphLibrary.Auxi_Convert.PointToStr(mirrorCur.Corners[1]),
        "Angle", mirrorCur.Angle_Degree.ToString("F1"));
      m_positioning.SpotAngle = mirrorCur.Angle;
    }
    /// <summary>
    /// Updates only the value cells in column 1 and leaves the labels alone, so FillPositioning
    /// must already have set the labels for the same selection. It is used during drags and after
    /// moves, and it invalidates at the end.
    /// </summary>
    public void UpdatePositioning() {
      if (listElements.SelectedIndex == -1) {
        m_positioning.List.Header(0, "Nothing");
        m_positioning.List.RenewText(" ", " ", " ", " ", " ", " ");
      } else if (listElements.SelectedIndex == 0) {
        m_positioning.List.Header(0, "Light");
        m_positioning.List.Subitem(0, 1, MoveGraphLibrary.Auxi_Convert.PointToStr(m_source.RaySource));
        m_positioning.List.Subitem(2, 1, m_source.Angle_Degree.ToString("F1"));
        m_positioning.SpotAngle = m_source.Angle;
      } else {
        int iMirror = listElements.SelectedIndex - 1;
        Mirror_Plane mirrorCur = m_mirrors[iMirror];
        m_positioning.List.Header(0, "Mirror " + mirrorCur.Name);
        m_positioning.List.Subitem(0, 1, MoveGraphLibrary.Auxi_Convert.PointToStr(mirrorCur.Corners[0]));
        m_positioning.List.Subitem(1, 1, MoveGraphLibrary.Auxi_Convert.PointToStr(mirrorCur.Corners[1]));
        m_positioning.List.Subitem(2, 1, mirrorCur.Angle_Degree.ToString("F1"));
        m_positioning.SpotAngle = mirrorCur.Angle;
      }

      Invalidate();
    }
    /// <summary>
    /// Clears the mover and registers every current object again. Replacing, adding or removing an
    /// object without calling this would leave the mover holding old objects.
    /// </summary>
    public void RenewMover() {
      mover.Clear();
      for (int i = 0; i < m_mirrors.Count; ++i) m_mirrors[i].IntoMover(mover, 0);
      m_source.IntoMover(mover, 0);
      listRay.IntoMover(mover, 0);
      m_group.IntoMover(mover, 0);
      if (bAfterInit) Invalidate();
    }
    // ========== ВСПОМОГАТЕЛЬНЫЕ МЕТОДЫ
    // Рисование цветов на лицевой панели
    private void OnPaint(object sender, PaintEventArgs e) {
      // Drawing order is grid, mirrors, source, ray legs, selected-point mark, table and group, so
      // each later item paints over the earlier ones.
      Graphics grfx = e.Graphics;

      // Сетка
      if (bShowGrid)
        MoveGraphLibrary.Auxi_Drawing.Grid(grfx, this.ClientRectangle, 100, 100, penGrid, true, fntSelected);

      // Each mirror draws itself, including its name when ShowName is set.
      for (int i = 0; i < m_mirrors.Count; ++i) m_mirrors[i].Draw(grfx);

      // Источник
      m_source.Draw(grfx);

      // Лучи
      int i2;
      // Each pair of neighbouring points is one leg, and its arrowhead sits at the midpoint (0.5
      // along the leg).
      for (i2 = 0; i2 < ptsRay.Count - 1; ++i2) {
        grfx.DrawLine(penRay, ptsRay[i2], ptsRay[i2 + 1]);
        if (bDirectionMarks) ArrowOnRay(grfx, ptsRay[i2], ptsRay[i2 + 1], 0.5);
      }

      // Выделенная точка
      int iSelPoint = listRay.SelectedIndex;
      // Table row i describes route point i, and only interior points 1 to Count-2 have a leg on
      // each side. The mark draws 20 px toward the incoming point and 30 px toward the outgoing
      // one; with 4 points, only rows 1 and 2 can be marked.
      if (bMarkSelectedPoint && iSelPoint > 0 && iSelPoint < ptsRay.Count - 1) {
        MoveGraphLibrary.Auxi_Drawing.Line(grfx, ptsRay[iSelPoint],
          MoveGraphLibrary.Auxi_Geometry.Angle(ptsRay[iSelPoint], ptsRay[iSelPoint - 1]), 20, penMarkSelectedPoint);
        MoveGraphLibrary.Auxi_Drawing.Line(grfx, ptsRay[iSelPoint],
        MoveGraphLibrary.Auxi_Geometry.Angle(ptsRay[iSelPoint], ptsRay[iSelPoint + 1]), 30, penMarkSelectedPoint);
      }

      // The table and the group are drawn last so that rays never cover them.
      listRay.Draw(grfx);

      m_group.Draw(grfx);
    }

    // Рисование стрелки
    private void ArrowOnRay(Graphics grfx, PointF ptFrom, PointF ptTo, double coefAlong) {
      // Legs shorter than 40 px get no arrowhead. The tip sits at coefAlong of the leg, and the
      // two other vertices lie sideTriangle back from the tip at the leg angle plus and minus a
      // fixed offset, so the triangle points along the ray.
      double dist = MoveGraphLibrary.Auxi_Geometry.Distance(ptFrom, ptTo);
      double angle = MoveGraphLibrary.Auxi_Geometry.Angle(ptFrom, ptTo);
      if (dist >= 40) {
        PointF ptCenter = MoveGraphLibrary.Auxi_Geometry.PointOnLine(ptFrom, ptTo, coefAlong);
        PointF[] ptsTriangle = new PointF[3];
        ptsTriangle[0] = ptCenter;
        ptsTriangle[1] = MoveGraphLibrary.Auxi_Geometry.PointToPoint(ptCenter, angle + 2.792526803190927, sideTriangle);
        ptsTriangle[2] = MoveGraphLibrary.Auxi_Geometry.PointToPoint(ptCenter, angle - 2.792526803190927, sideTriangle);
        grfx.FillPolygon(brushTriangles, ptsTriangle);
      }
    }
    // Обеспечение перемещения
    private void OnMouseDown(object sender, MouseEventArgs e) {
      // Первая точка
      ptMouse_Down = e.Location;

      // Попадание
      if (mover.Catch(e.Location, e.Button)) {
        // CaughtNode tells which part of the object was hit, for example the spot or the body of
        // the positioning control.
        MoveGraphLibrary.GraphicalObject gObj = mover.CaughtSource;
        int iNode = mover.CaughtNode;

        // Какой объект попал
        if (gObj is Mirror_Plane) {
          // mirrorPressed is set here and later used by every mirror menu handler.
          mirrorPressed = gObj as Mirror_Plane;
          mirrorPressed.Press(e.Location, e.Button, iNode);
          // Запомнить порядковый номер зеркала для выделения объектов
          for (int i = m_mirrors.Count - 1; i >= 0; i--)
            if (mirrorPressed.ID == m_mirrors[i].ID) {
              iMirrorSelected = i;
              listElements.SelectedIndex = iMirrorSelected + 1;
              FillPositioning();
              Invalidate();
              break;
            }
        } else
        if (gObj is Flashlight) {
          // Pressing the flashlight selects list item 0 and sets iMirrorSelected to -1.
          m_source.Press(e.Location, e.Button, iNode);
          iMirrorSelected = -1; listElements.SelectedIndex = 0;
          FillPositioning();
          Invalidate();
        } else
        if (gObj is MoveGraphLibrary.PositionAdjustment_Uni) {
          // When the spot is pressed, the selected object stores its position, so the overlap
          // check on release can restore it.
          m_positioning.Press(e.Location, e.Button, iNode);
          if (iNode == MoveGraphLibrary.PositionAdjustment_Uni.Node_Spot &&
            listElements.SelectedIndex >= 0)
            if (listElements.SelectedIndex == 0) m_source.StorePosition();
            else m_mirrors[iMirrorSelected].StorePosition();
        } else
        if (gObj is MoveGraphLibrary.Button_Uni) {
          // For buttons of the positioning control the selected object stores its position before
          // OnMouseUp moves it by one pixel.
          btnPressed = gObj as MoveGraphLibrary.Button_Uni;
          btnPressed.Press(e.Location, e.Button, iNode);
          Invalidate();
          if (btnPressed.ParentID == m_positioning.ID &&
            listElements.SelectedIndex >= 0)
            if (listElements.SelectedIndex == 0) m_source.StorePosition();
            else m_mirrors[iMirrorSelected].StorePosition();
        } else
        if (gObj is MoveGraphLibrary.ListView_Uni) {
          listviewPressed = gObj as MoveGraphLibrary.ListView_Uni;
          listviewPressed.Press(e.Location, e.Button, iNode);
        } else
        if (gObj is MoveGraphLibrary.ListBox_Uni) {
          // Only the press is passed on; the selection itself changes on release in OnMouseUp.
          listElements.Press(e.Location, e.Button, iNode);
        } else
        if (gObj is MoveGraphLibrary.Group_Uni) {
          m_group.Press(e.Location, e.Button, iNode);
        } else
        if (gObj is MoveGraphLibrary.Comment_toRectangle_Uni) {
          cmntPressed = gObj as MoveGraphLibrary.Comment_toRectangle_Uni;
          cmntPressed.Press(e.Location, e.Button, iNode);
        }
      }

      // Контекстное меню сбрасывается
      this.ContextMenuStrip = null;
    }
    /// <summary>
    /// A release within 3 px of the press point counts as a click rather than a drag. Context
    /// menus, list selection and arrow-button steps all need a click.
    /// </summary>
    private void OnMouseUp(object sender, MouseEventArgs e) {
      // Последняя точка
      ptMouse_Up = e.Location;
      double distMouse = MoveGraphLibrary.Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);

      // Release reports the node that was held, which decides how the release is handled below.
      if (mover.Release(out int iSource, out int iNode)) {
        MoveGraphLibrary.GraphicalObject gObj = mover.ReleasedSource;
        long iObj = gObj.ID;
        // Левая кнопка
        if (e.Button == MouseButtons.Left) {
          // Перемещение
          if (gObj is Flashlight) {
            // A dropped flashlight that crosses a mirror goes back to its stored position before
            // the readout and the route are refreshed.
            Flashlight_ForbiddenPlacement();
            UpdatePositioning();
            RayRoute();
            Invalidate();
            return;
          }
          if (gObj is Mirror_Plane) {
            // Checks the mirror at iMirrorSelected, which OnMouseDown has just set to the pressed
            // mirror.
            Mirror_ForbiddenPlacement();
            UpdatePositioning();
            RayRoute();
            Invalidate();
            return;
          }
          // After the spot is released the selected object is checked for overlap. The route is
          // rebuilt even when nothing is selected.
          if (gObj is MoveGraphLibrary.PositionAdjustment_Uni &&
          iNode == MoveGraphLibrary.PositionAdjustment_Uni.Node_Spot) {
            // Перемещение объекта
            if (listElements.SelectedIndex >= 0) {
              if (listElements.SelectedIndex == 0) Flashlight_ForbiddenPlacement();
              else Mirror_ForbiddenPlacement();
              UpdatePositioning();
            }
            RayRoute();
            Invalidate();
            return;
          }

          // Одиночное нажатие кнопок управления списком точек
          if (gObj is MoveGraphLibrary.Button_Uni && btnPressed.Enabled) {
            if (iNode == MoveGraphLibrary.Button_Uni.Node_Body && distMouse <= 3) {
              if (iObj == m_positioning.Button_Up.ID) {
                if (listElements.SelectedIndex >= 0) {
                  if (listElements.SelectedIndex == 0) {
                    m_source.Move(0, -1);
                    Flashlight_ForbiddenPlacement();
                  }
                  else {
                    m_mirrors[iMirrorSelected].Move(0, -1);
                    Mirror_ForbiddenPlacement();
                  }
                  UpdatePositioning();
                }
              }
              else
              if (iObj == m_positioning.Button_Down.ID) {
                if (listElements.SelectedIndex >= 0) {
                  if (listElements.SelectedIndex == 0) {
                    m_source.Move(0, 1);
                    Flashlight_ForbiddenPlacement();
                  }
                  else {
                    m_mirrors[iMirrorSelected].Move(0, 1);
                    Mirror_ForbiddenPlacement();
                  }
                  UpdatePositioning();
                }
              }
              else
              if (iObj == m_positioning.Button_Left.ID) {
                if (listElements.SelectedIndex >= 0) {
                  if (listElements.SelectedIndex == 0) {
                    m_source.Move(-1, 0);
                    Flashlight_ForbiddenPlacement();
                  }
                  else {
                    m_mirrors[iMirrorSelected].Move(-1, 0);
                    Mirror_ForbiddenPlacement();
                  }
                  UpdatePositioning();
                }
              }
              else
              if (iObj == m_positioning.Button_Right.ID) {
                if (listElements.SelectedIndex >= 0) {
                  if (listElements.SelectedIndex == 0) {
                    m_source.Move(1, 0);
                    Flashlight_ForbiddenPlacement();
                  }
                  else {
                    m_mirrors[iMirrorSelected].Move(1, 0);
                    Mirror_ForbiddenPlacement();
                  }
                  UpdatePositioning();
                }
              }
            }
            // The button is unpressed on every release, whether or not it was a click.
            btnPressed.Pressed = false;
            RayRoute();
            // Called in place of Invalidate; RenewMover also invalidates once bAfterInit is set.
            RenewMover();
            return;
          }
          // Выбор из списка
          if (gObj is MoveGraphLibrary.ListBox_Uni) {
            // Only a click on the body of an enabled list changes the selection; any other release
            // just repaints.
            if (distMouse <= 3 && listElements.Enabled &&
              iNode == MoveGraphLibrary.ListBox_Uni.Node_Body) {
              listElements.SelectByPoint(e.Location);
              iMirrorSelected = (listElements.SelectedIndex > 0 ? listElements.SelectedIndex - 1 : -1);
              FillPositioning();
            }
            Invalidate();
            return;
          }
          // Only a click on the last node of listRay selects a row, and the selected row drives
          // the point mark in OnPaint.
          if (gObj is MoveGraphLibrary.ListView_Uni && distMouse <= 3 &&
            iNode == listRay.NodesCount - 1) {
            listRay.SelectByPoint(e.Location);
            Invalidate();
            return;
          }

          // Правая кнопка
        } else if (e.Button == MouseButtons.Right) {
          // A right-button release can also end a move. A forbidden placement is put back here and
          // no menu is shown; otherwise control falls through to the menu choice.
          if (gObj is Flashlight) {
            if (Flashlight_ForbiddenPlacement()) {
              UpdatePositioning();
              RayRoute();
              Invalidate();
              return;
            }
          } else if (gObj is Mirror_Plane)
              if (Mirror_ForbiddenPlacement()) {
              UpdatePositioning();
              RayRoute();
              Invalidate();
              return;
            }

          // Только при неподвижном мышином курсоре
          if (distMouse <= 3) {
            // Assigning ContextMenuStrip raises ContextMenuStripChanged, and OnContextMenuChanged
            // shows the menu. This works because OnMouseDown has reset the property to null.
            if (gObj is Mirror_Plane) ContextMenuStrip = menuOnMirror;
            else if (gObj is Flashlight) ContextMenuStrip = menuOnFlashlight;
            else if (gObj is MoveGraphLibrary.ListBox_Uni) ContextMenuStrip = menuOnListBox;
            else if (gObj is MoveGraphLibrary.ListView_Uni) ContextMenuStrip = menuOnListView;
            else if (gObj is MoveGraphLibrary.Group_Uni) ContextMenuStrip = menuOnGroup;
            else if (gObj is MoveGraphLibrary.PositionAdjustment_Uni &&
              iNode == MoveGraphLibrary.PositionAdjustment_Uni.Node_Body) ContextMenuStrip = menuOnCircle;
            else if (gObj is MoveGraphLibrary.Comment_toRectangle_Uni) ContextMenuStrip = menuOnComment;
          }
        }
      } else {
        // Попадания нет
        if (e.Button == MouseButtons.Right && distMouse <= 3) ContextMenuStrip = menuOnEmpty;
      }
    }
    // Переустановка источника
    public bool Flashlight_ForbiddenPlacement() {
      PointF ptCross = new PointF();
      PointF[] ptsFlashlight = m_source.BorderLoop;
      // Касание зеркал
      foreach (Mirror_Plane m in m_mirrors)
        if (MoveGraphLibrary.Auxi_Geometry.Crossing_Polylines(ptsFlashlight, m.BorderLoop, out ptCross)) {
          m_source.RestorePosition(); return true;
        }
      return false;
    }
    // Переустановка зеркала
    public bool Mirror_ForbiddenPlacement() {
      PointF ptCross = new PointF();
      PointF[] ptsFlashlight = m_source.BorderLoop;
      MoveGraphLibrary.GraphicalObject grbSource = mover.ReleasedSource;
      Mirror_Plane mirror = m_mirrors[iMirrorSelected];
      long iObj = mirror.ID;
      PointF[] ptsMirror = mirror.BorderLoop;
      // Касание источника
      if (MoveGraphLibrary.Auxi_Geometry.Crossing_Polylines(ptsMirror, ptsFlashlight, out ptCross)) {
        mirror.RestorePosition();
        return true;
      }
      // Касание зеркал
      foreach (Mirror_Plane m in m_mirrors)
        if (m.ID != iObj &&
          (MoveGraphLibrary.Auxi_Geometry.Crossing_Polylines(ptsMirror, m.BorderLoop, out ptCross) ||
           MoveGraphLibrary.Auxi_Geometry.Point_InsideConvexPolygon(m.Corners[0], mirror.Corners) ||
           MoveGraphLibrary.Auxi_Geometry.Point_InsideConvexPolygon(mirror.Corners[0], m.Corners))) {
          mirror.RestorePosition();
          return true;
        }
      return false;
    }
    // Перемещение указателя
    private void OnMouseMove(object sender, MouseEventArgs e) {
      // Определение выделенного объекта
      if (mover.Move(e.Location)) {
        // Просмотр, что выделили
        MoveGraphLibrary.GraphicalObject gObj = mover.CaughtSource;
        // Runs only while Move reports a caught object, so the readout and route update on every
        // step of a drag.
        int iNode = mover.CaughtNode;
        if (gObj is Mirror_Plane || gObj is Flashlight) UpdatePositioning();
        // Синхронизация списка и кнопок управления ориентацией
        else if (gObj is MoveGraphLibrary.ListView_Uni) {
          // Only changes to the positioning control's own list are passed back to the control.
          if (gObj.ID == m_positioning.List.ID) m_positioning.UpdateToList();
        } else if (gObj is MoveGraphLibrary.PositionAdjustment_Uni &&
          iNode == MoveGraphLibrary.PositionAdjustment_Uni.Node_Spot &&
          listElements.SelectedIndex >= 0) {
            // Dragging the spot turns the selected object to the spot's angle; no overlap check
            // happens until release.
            if (listElements.SelectedIndex == 0) m_source.Angle = m_positioning.SpotAngle;
            else m_mirrors[iMirrorSelected].Angle = m_positioning.SpotAngle;
            UpdatePositioning();
        }

        // Пересчет траектории
        bool bInside = false;
        // When the ray source lies inside a mirror no route is drawn, and ptsRay is left empty
        // until the source leaves.
        PointF source = m_source.RaySource;
        foreach (Mirror_Plane m in m_mirrors)
          if (MoveGraphLibrary.Auxi_Geometry.Point_InsideConvexPolygon(source, m.Corners)) { bInside = true;
            break; }
        if (bInside) ptsRay.Clear(); else RayRoute();

        Invalidate();
      }
    }
    // === МЕТОДЫ ПОСТРОЕНИЯ ТРАЕКТОРИИ
    // Показ контекстного меню
    private void OnContextMenuChanged(object sender, System.EventArgs e) {
      // The menu is shown at the press point, and tuning forms are closed first.
      if (ContextMenuStrip != null) {
        // Закрытие всех окон настройки параметров
        CloseTuningForms();
        // Показ меню
        ContextMenuStrip.Show(PointToScreen(ptMouse_Down));
      }
    }
    private void CloseTuningForms() {
      listRay.CloseTuningForm();
      m_positioning.List.CloseTuningForm();
      m_group.CloseTuningForm();
      foreach (Mirror_Plane m in m_mirrors) m.CloseTuningForm();
    }
    // Для контроля траектории без привязки к рабочей области
    public double[] DistancesToCrossings(PointF ptSource, PointF ptEnd) {
      double unlimited = lenLong + 1, dist;
      PointF ptCross = new PointF();
      // 4 точки зеркала =>  4 стороны, 8 точек источника => 8 сторон
      int length = m_mirrors.Count * 4 + 8;
      double[] dists = new double[length];
      for (int i = 0; i < dists.Length; i++) dists[i] = unlimited;
      // Зеркала
      for (int i = 0; i < m_mirrors.Count; ++i) {
        // BorderLoop is read at indices 0 to 4, so side j runs from point j to point j + 1.
        PointF[] corners = m_mirrors[i].BorderLoop;
        for (int j = 0; j < 4; ++j)
          if (MoveGraphLibrary.Auxi_Geometry.Crossing_Segments(ptSource, ptEnd, corners[j], corners[j + 1], out ptCross)) {
            dist = MoveGraphLibrary.Auxi_Geometry.Distance(ptSource, ptCross);
            // Crossings within 1 px are ignored, so a ray leaving a touch point does not hit the
            // same side again at distance zero.
            if (dist > 1) dists[i * 4 + j] = dist;
          }
      }
      // Источник
      PointF[] ptsFlash = m_source.BorderLoop;
      int iOffset = m_mirrors.Count * 4;
      for (int i = 0; i < 8; ++i)
        if (MoveGraphLibrary.Auxi_Geometry.Crossing_Segments(ptSource, ptEnd, ptsFlash[i], ptsFlash[i + 1], out ptCross)) {
          dist = MoveGraphLibrary.Auxi_Geometry.Distance(ptSource, ptCross);
          if (dist > 1) dists[iOffset + i] = dist;
        }
      return dists;
    }
    /// <summary>
    /// Repeatedly casts a segment of length lenLong + 1 from the current point and takes the
    /// nearest side it crosses. The reflective side of a mirror can continue the route from the
    /// touch point at the outgoing angle. Any other side, the flashlight, or no hit at all ends the
    /// route, and Fill_listRay then loads the table.
    /// </summary>
    public void RayRoute() {
      PointF source = m_source.RaySource;
      double angle = m_source.Angle, distance;

      ptsRay.Clear();
      strWay.Clear();
      // Начало
      ptsRay.Add(source);
      // The first row is the flashlight, its point, and its angle twice, because the start angle
      // and the outgoing angle are the same; its length cell comes later.
      strWay.Add("Flash-light"); strWay.Add(MoveGraphLibrary.Auxi_Convert.PointToStr(source));
      strWay.Add(MoveGraphLibrary.Auxi_Common.LimitedDegree(MoveGraphLibrary.Auxi_Convert.RadianToDegree(angle)).ToString("F1"));
      strWay.Add(MoveGraphLibrary.Auxi_Common.LimitedDegree(MoveGraphLibrary.Auxi_Convert.RadianToDegree(angle)).ToString("F1"));

      PointF ptEnd, ptCross;
      double[] dists;
      int iRayWall, iObj, i0;
      PointF[] ptsMirror, ptsFlash;
      OpticalBorder border;
      RayBorderInteraction interact;
      ptsFlash = m_source.BorderLoop;
      while (true) {
        // distance is reset on each pass because it is also used to hold leg lengths.
        distance = lenLong + 1;
        ptEnd = MoveGraphLibrary.Auxi_Geometry.PointToPoint(source, angle, distance);
        dists = DistancesToCrossings(source, ptEnd);
        // Index of the first flashlight slot; slots below it belong to mirrors.
        i0 = m_mirrors.Count * 4;
        // MinValue also returns the index of the smallest slot, which identifies the side that was
        // hit.
        if (MoveGraphLibrary.Auxi_Common.MinValue(dists, false, out iRayWall) < lenLong) {
          if (iRayWall < i0) {
            // Зеркало
            iObj = iRayWall / 4; iRayWall = iRayWall % 4;
            ptsMirror = m_mirrors[iObj].BorderLoop;
            // Only Mirror_Plane.ReflectiveSide can reflect. The border is built with two optical
            // types, so its Interaction may return something other than Reflection, and that ends
            // the route at the touch point.
            if (iRayWall == Mirror_Plane.ReflectiveSide) {
              border = new OpticalBorder("Reflector", ptsMirror[0], ptsMirror[1],
                OpticalType.Absorption, OpticalType.Reflection);
              // Взаимодействие со стороной способной отражать
              interact = border.Interaction(source, angle, distance);
              // TouchPoint is the new route vertex; AngleOut is used only when the interaction is
              // a reflection.
              ptCross = interact.TouchPoint;
              ptsRay.Add(ptCross);
              // Конец траектории
              if (interact.InteractionType != InteractionType.Reflection) {
                // The length of the last leg closes the previous table row.
                distance = MoveGraphLibrary.Auxi_Geometry.Distance(ptsRay[ptsRay.Count - 2], ptsRay[ptsRay.Count - 1]);
                strWay.Add(distance.ToString("F0"));
                break;
              }
              // Отражение
              source = ptCross;
              angle = interact.AngleOut;
              distance = MoveGraphLibrary.Auxi_Geometry.Distance(ptsRay[ptsRay.Count - 2], ptsRay[ptsRay.Count - 1]);
              strWay.Add(distance.ToString("F0"));
              // Starts a new row with the mirror name, the touch point, the mirror angle and the
              // outgoing angle; the row's length cell is added on the next pass.
              strWay.Add("Mirror (" + m_mirrors[iObj].Name + ")");
              strWay.Add(MoveGraphLibrary.Auxi_Convert.PointToStr(source));
              strWay.Add(m_mirrors[iObj].Angle_Degree.ToString("F1"));
              strWay.Add(MoveGraphLibrary.Auxi_Common.LimitedDegree(MoveGraphLibrary.Auxi_Convert.RadianToDegree(angle)).ToString("F1"));
            } else {
              // Для боковых сторон зеркала
              border = new OpticalBorder("MirrorAbsorption_" + iRayWall, ptsMirror[iRayWall], ptsMirror[iRayWall + 1],
              OpticalType.Absorption);
              // Взаимодействие со стороной не способной отражать
              interact = border.Interaction(source, angle, distance);
              ptCross = interact.TouchPoint;
              ptsRay.Add(ptCross);
              // Конец траектории
              distance = MoveGraphLibrary.Auxi_Geometry.Distance(ptsRay[ptsRay.Count - 2], ptsRay[ptsRay.Count - 1]);
              strWay.Add(distance.ToString("F0"));
              strWay.Add("Mirror (" + m_mirrors[iObj].Name + ")");
              strWay.Add(MoveGraphLibrary.Auxi_Convert.PointToStr(ptCross));
              strWay.Add(m_mirrors[iObj].Angle_Degree.ToString("F1"));
              break;
            }
          }
          else {
            // Источник
            iRayWall = iRayWall - i0;
            border = new OpticalBorder("FlashBorder", ptsFlash[iRayWall], ptsFlash[iRayWall + 1],
              OpticalType.Absorption);
            // Взаимодействие со стороной не способной отражать
            interact = border.Interaction(source, angle, distance);
            ptCross = interact.TouchPoint;
            ptsRay.Add(ptCross);
            // Конец траектории
            distance = MoveGraphLibrary.Auxi_Geometry.Distance(ptsRay[ptsRay.Count - 2], ptsRay[ptsRay.Count - 1]);
            strWay.Add(distance.ToString("F0"));
            break;
          }
        } else {
          // Случай незакрытого пространства
          ptsRay.Add(ptEnd);
          strWay.Add("Unlimited");
          break;
        }
      }

      Fill_listRay();
    }
    /// <summary>
    /// Pads strWay to a whole number of rows; with 5 columns and 13 cells, 2 blanks are added to
    /// make 3 rows.
    /// </summary>
    private void Fill_listRay() {
      while (strWay.Count % listRay.ColumnsNumber != 0) strWay.Add("   ");
      listRay.RenewText(strWay.ToArray());
    }
    #region > File_View
    // =================== МЕТОДЫ РАБОТЫ С ФАЙЛОМ ВИДА
    private void DropDownOpening_miView(object sender, System.EventArgs e) {
      // Selecting, deleting and renaming views need at least one stored name, so those items are
      // disabled while the list is empty.
      ToolStripMenuItem miParent = (ToolStripMenuItem)sender;
      ToolStripItemCollection subMenus = miParent.DropDownItems;
      // Недоступно восстановление при отсутствии видов
      subMenus["miSelect_View"].Enabled = (m_viewNames.Count > 0);
      subMenus["miDelete_ViewName"].Enabled = (m_viewNames.Count > 0);
      subMenus["miRename_View"].Enabled = (m_viewNames.Count > 0);
    }
    /// <summary>
    /// Reads, in the order SaveIntoFile writes: a marker string and a version, which must be at
    /// least m_version; size, font, ray pen, grid flag and pen, three flags, iNew and the mirror
    /// count; then sample, table, source, list, positioning control, group and mirrors.
    /// </summary>
    private void Click_miRestoreFromFile_View(object sender, System.EventArgs e) {
      OpenFileDialog openFileDialog1 = new OpenFileDialog();
      openFileDialog1.Filter = strFilter;
      if (openFileDialog1.ShowDialog() == DialogResult.OK) {
        string strFilename = openFileDialog1.FileName;
        System.IO.FileStream fs = null;
        System.IO.BinaryReader br = null;
        try {
          fs = new System.IO.FileStream(strFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
          br = new System.IO.BinaryReader(fs);
          #region Читаем данные

          string s1 = br.ReadString();
          // Any other first string is rejected with a message and nothing is changed.
          if (s1 == "Form_Mirrors") {
            int iVer = br.ReadInt32();
            if (iVer < m_version) {
              System.Windows.Forms.MessageBox.Show("Can't read this old version",
                 "Problem on Reading", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
              return;
            }
            // Размер
            this.ClientSize = MoveGraphLibrary.Auxi_IO.Read_Size(br);
            // Шрифт
            Font fnt = MoveGraphLibrary.Auxi_IO.Read_Font(br);
            // Settings read before a later failure remain applied, because they are assigned as
            // soon as they are read.
            if (fnt != null) fntSelected = fnt;
            // Перо лучей
            Pen pen = MoveGraphLibrary.Auxi_IO.Read_Pen(br);
            if (pen != null) penRay = pen;
            // Данные сетки
            bShowGrid = br.ReadBoolean();
            pen = MoveGraphLibrary.Auxi_IO.Read_Pen(br);
            if (pen != null) penGrid = pen;

            bShowNames = br.ReadBoolean();
            bRotatableMirrors = br.ReadBoolean();
            bDirectionMarks = br.ReadBoolean();
            iNew = br.ReadInt32();
            int n = br.ReadInt32(), i;

            // Элементы
            Mirror_Plane mirSample = Mirror_Plane.FromFile(this, mover, br);
            MoveGraphLibrary.ListView_Uni lstRay = MoveGraphLibrary.ListView_Uni.FromFile(this, mover, br);
            Flashlight src = Flashlight.FromFile(this, mover, br);
            MoveGraphLibrary.ListBox_Uni lstElem = MoveGraphLibrary.ListBox_Uni.FromFile(this, mover, br);
            MoveGraphLibrary.PositionAdjustment_Uni posList = MoveGraphLibrary.PositionAdjustment_Uni.FromFile(this, mover, br);
            // If any element fails to read, the scene is left unchanged.
            if (mirSample == null || lstRay == null || src == null || lstElem == null || posList == null) {
              MessageBox.Show("Something wrong with this file",
                "Problem on Reading", MessageBoxButtons.OK, MessageBoxIcon.Information);
              return;
            }
            // The new parts go into the fields before Group_Uni.FromFile, whose callbacks read
            // these fields. If the group fails, the old parts are put back.
            Mirror_Plane mirOld = mirrorSample; MoveGraphLibrary.ListView_Uni lstRayOld = listRay;
            Flashlight srcOld = m_source; MoveGraphLibrary.ListBox_Uni lstElemOld = listElements;
            MoveGraphLibrary.PositionAdjustment_Uni posOld = m_positioning;
            mirrorSample = mirSample; listRay = lstRay; m_source = src;
            listElements = lstElem; m_positioning = posList;
            MoveGraphLibrary.Group_Uni grp = MoveGraphLibrary.Group_Uni.FromFile(this, mover, br,
              ElemsArea_group, DrawElems_group, SynchroMove_group,
              FrameChanged_group, IntoMover_group);
            if (grp == null) {
              mirrorSample = mirOld; listRay = lstRayOld; m_source = srcOld;
              listElements = lstElemOld; m_positioning = posOld;
              MessageBox.Show("Something wrong with this file",
                "Problem on Reading", MessageBoxButtons.OK, MessageBoxIcon.Information);
              return;
            }
            m_group = grp;

            // Mirrors that fail to read are skipped, so fewer than n may load; the element list
            // comes from the file as it was saved.
            List<Mirror_Plane> lstMirors = new List<Mirror_Plane>();
            for (i = 0; i < n; ++i) {
              Mirror_Plane m = Mirror_Plane.FromFile(this, mover, br);
              if (m != null) lstMirors.Add(m);
            }
            m_mirrors = lstMirors;
            RenewMover();
            // Рамка первого зеркала
            listElements.SelectedIndex = 0;
            UpdatePositioning();
            RayRoute();
            Invalidate();
          } else {
            Invalidate();
            MessageBox.Show("This is not a correct file for Plane Mirrors",
              "Problem on Reading", MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
          #endregion
        } catch {
          string strMessage = "Can't read from file" + strFilename;
          MessageBox.Show(strMessage, "Problem on Reading", MessageBoxButtons.OK,
            MessageBoxIcon.Information);
        } finally {
          // Closing the reader also closes the underlying FileStream.
          if (br != null) br.Close();
        }
      }
    }
    /// <summary>
    /// The save dialog reuses the filter of the open dialog, so files written here can be picked
    /// there.
    /// </summary>
    private void Click_miSaveInFile_View(object sender, System.EventArgs e) {
      SaveFileDialog openFileDialog1 = new SaveFileDialog();
      openFileDialog1.Filter = strFilter;
      if (openFileDialog1.ShowDialog() == DialogResult.OK) {
        SaveIntoFile(openFileDialog1.FileName);
      }
    }
    /// <summary>
    /// The write order must match Click_miRestoreFromFile_View field by field, because the reader
    /// has no tags. FileMode.Create overwrites an existing file.
    /// </summary>
    private void SaveIntoFile(string file) {
      System.IO.FileStream fs;
      System.IO.BinaryWriter bw = null;
      try {
        fs = new System.IO.FileStream(file, System.IO.FileMode.Create,
          System.IO.FileAccess.Write, System.IO.FileShare.Write);
        bw = new System.IO.BinaryWriter(fs);

        bw.Write("Form_Mirrors");
        bw.Write(m_version);
        MoveGraphLibrary.Auxi_IO.Write_Size(bw, ClientSize);
        MoveGraphLibrary.Auxi_IO.Write_Font(bw, fntSelected);
        MoveGraphLibrary.Auxi_IO.Write_Pen(bw, penRay);
        bw.Write(bShowGrid);
        MoveGraphLibrary.Auxi_IO.Write_Pen(bw, penGrid);

        bw.Write(bShowNames);bw.Write(bRotatableMirrors);bw.Write(bDirectionMarks);
        bw.Write(iNew); bw.Write(m_mirrors.Count);

        mirrorSample.IntoFile(bw);
        listRay.IntoFile(bw);
        m_source.IntoFile(bw);
        listElements.IntoFile(bw);
        m_positioning.IntoFile(bw);
        m_group.IntoFile(bw);
        for (int i = 0; i < m_mirrors.Count; ++i) m_mirrors[i].IntoFile(bw);

      } catch {
        string strMessage = "Can't write into file" + file;
        MessageBox.Show(strMessage, "Problem on Saving", MessageBoxButtons.OK,
          MessageBoxIcon.Information);
      } finally {
        if (bw != null) bw.Close();
      }
    }
    // =================== ВИДЫ ПО ИМЕНИ
    private void Click_miSelect_View(object sender, System.EventArgs e) {
      DialogResult dr;
      // Под текущим именем
      if (!string.IsNullOrEmpty(strCurViewName)) {
        dr = MessageBox.Show("Do you want to save the current view under its name?",
          "Save or not?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        if (dr == DialogResult.Yes) SaveView(strCurViewName);
        else if (dr != DialogResult.No) return;
      }
      int iNameInList = CurrentViewNameOrder();
      // Выбор вида
      Form_Functions_SelectView dlg = new Form_Functions_SelectView(m_viewNames, iNameInList);
      dr = dlg.ShowDialog();
      if (DialogResult.OK == dr) {
        int i = dlg.SelectedViewOrder;
        if (i >= 0) {
          RestoreView(m_viewNames[i]);
          if (mirrorSample == null) { SetMirrorSample(); mirrorSample.ShowName = bShowNames; }
          // RestoreView may leave parts null or no mirrors after a failure partway, and
          // DefaultView then rebuilds the scene.
          if (listRay == null || m_source == null || listElements == null || m_positioning == null ||
            m_group == null || m_mirrors.Count == 0) DefaultView();
          strCurViewName = m_viewNames[i];
          UpdateTitle();
          // After the switch the flashlight is selected, and the route and mover are rebuilt for
          // the new objects.
          listElements.SelectedIndex = 0;
          FillPositioning();
          RayRoute();
          RenewMover();
          Invalidate();
        }
      }
    }
    private void Click_miSaveAs_View(object sender, System.EventArgs e) {
      Form_PersonalData_SaveView dlg = new Form_PersonalData_SaveView(m_viewNames);
      if (DialogResult.OK == dlg.ShowDialog()) {
        strCurViewName = dlg.NewName;
        // When the dialog reports a replacement, the name is already listed; otherwise it is
        // inserted before the first name that sorts after it. For [Alpha, Gamma] and "Beta", the
        // compare with Alpha is positive and with Gamma negative, so Beta goes in at index 1.
        int iNameInList = dlg.Replace ? dlg.NameOrder : -1;
        SaveView(strCurViewName);
        if (iNameInList < 0) {
          iNameInList = 0;
          for (; iNameInList < m_viewNames.Count; ++iNameInList)
            if (string.Compare(strCurViewName, m_viewNames[iNameInList]) < 0) break;
          m_viewNames.Insert(iNameInList, strCurViewName);
        }
        UpdateTitle();
      }
    }
    // The stored view moves to the subkey of its new name; the name keeps the order Save As keeps.
    private void Click_miRename_View(object sender, System.EventArgs e) {
      Form_Functions_RenameView dlg = new Form_Functions_RenameView(m_viewNames, CurrentViewNameOrder());
      if (DialogResult.OK == dlg.ShowDialog() && dlg.NameOrder >= 0) {
        string strOld = m_viewNames[dlg.NameOrder];
        // Copies each value from the old subkey into the new one, then removes the old subkey
        // unless the name changed only in case.
        string strKey = Form_Main.strRegKey + strAddRegKey_forViews;
        using (Microsoft.Win32.RegistryKey rkOld = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strKey + strOld),
               rkNew = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strKey + dlg.NameDefined)) {
          if (rkOld != null) {
            foreach (string v in rkOld.GetValueNames())
              rkNew.SetValue(v, rkOld.GetValue(v), rkOld.GetValueKind(v));
          }
        }
        // Registry keys ignore case, so a name that changes only its case keeps its key.
        if (!string.Equals(strOld, dlg.NameDefined, StringComparison.OrdinalIgnoreCase))
          Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(strKey + strOld, false);
        // Moves the name to its sorted place. BinarySearch returns the bitwise complement of the
        // insertion index when the name is absent: in [A, C], "B" gives ~1.
        m_viewNames.RemoveAt(dlg.NameOrder);
        int iNameInList = m_viewNames.BinarySearch(dlg.NameDefined);
        m_viewNames.Insert(iNameInList < 0 ? ~iNameInList : iNameInList, dlg.NameDefined);
        // The title changes only when the renamed view is the current one.
        if (strOld == strCurViewName) {
          strCurViewName = dlg.NameDefined;
          UpdateTitle();
        }
      }
    }
    /// <summary>
    /// Works only when there are at least two mirrors and the user answers Yes; only the first
    /// mirror is kept. The scene no longer matches any named view, so the current name is cleared.
    /// </summary>
    private void Click_miClear_View(object sender, System.EventArgs e) {
      // Проверка действительно ли очистка
      if (m_mirrors.Count > 1 &&
        DialogResult.Yes == MessageBox.Show("Do you want to delete all mirrors but one?",
        "Clear view", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)) {
        Mirror_Plane m = m_mirrors[0];
        m_mirrors.Clear(); m_mirrors.Add(m);
        List<string> items = new List<string>();
        // The list is rebuilt to match the one remaining mirror, keeping item 0 for the
        // flashlight.
        items.Add("Flash-light"); items.Add("Mirror " + m_mirrors[0].Name);
        listElements.Items = items;
        listElements.SelectedIndex = 0;
        FillPositioning();
        RayRoute();
        RenewMover();
        strCurViewName = "";
        UpdateTitle();
      }
    }
    private void Click_miDelete_ViewName(object sender, System.EventArgs e) {
      // The dialog receives the list of view names itself.
      Form_Mirrors_DeleteViewName dlg = new Form_Mirrors_DeleteViewName(m_viewNames);
      dlg.ShowDialog();
    }
    // Номер текущего вида в списке по имени: -1 - не входит
    int CurrentViewNameOrder() {
      int nOrder = -1;
      if (!string.IsNullOrEmpty(strCurViewName) && m_viewNames.Count > 0) {
        nOrder = m_viewNames.Count - 1;
        for (; nOrder >= 0; --nOrder) if (string.Equals(strCurViewName, m_viewNames[nOrder])) break;
      }
      return nOrder;
    }
    void UpdateTitle() {
      // The title shows the current view name, or the plain caption when no name is set.
      if (string.IsNullOrEmpty(strCurViewName)) this.Text = "Plane mirrors";
      else this.Text = "Plane mirrors (view  " + strCurViewName + ")";
    }
    #endregion
    #region > Mirror
    /// <summary>
    /// The checks show the pressed mirror's orientation. Delete is disabled when only one mirror is
    /// left, so this menu never removes the last mirror.
    /// </summary>
    private void Opening_menuOnMirror(object sender, System.ComponentModel.CancelEventArgs e) {
      ToolStripItemCollection subMenus = menuOnMirror.Items;
      ((ToolStripMenuItem)subMenus["miHor_Mirror"]).Checked = mirrorPressed.Horizontal;
      ((ToolStripMenuItem)subMenus["miVer_Mirror"]).Checked = mirrorPressed.Vertical;
      subMenus["miDelete_Mirror"].Enabled = (m_mirrors.Count > 1);
    }
    private void Click_miModify_Mirror(object sender, System.EventArgs e) {
      // The tuning form calls ParamsChanged after each change and is placed at the release point.
      mirrorPressed.Modify(new System.EventHandler(ParamsChanged), PointToScreen(ptMouse_Up));
    }
    private void ParamsChanged(object sender, System.EventArgs ea) {
      // Refreshes the positioning control from its list and registers the objects with the mover
      // again.
      m_positioning.UpdateToList();
      RenewMover();
    }
    private void Click_miVisualParamsAsSample(object sender, System.EventArgs e) {
      // The sample takes the pressed mirror's visual parameters, then every mirror copies them
      // from the sample, and the names flag follows the sample's.
      mirrorSample.CopyVisualParams(mirrorPressed);
      bShowNames = mirrorSample.ShowName;
      foreach (Mirror_Plane m in m_mirrors) m.CopyVisualParams(mirrorSample);
      Invalidate();
    }
    private void Click_miSetAngle_Mirror(object sender, System.EventArgs e) {
      // Accepts -180 to 180 degrees with three decimals. Mirror_ForbiddenPlacement checks
      // iMirrorSelected, which matches mirrorPressed because pressing a mirror in OnMouseDown sets
      // both.
      MoveGraphLibrary.Form_Set_Value dlg = new MoveGraphLibrary.Form_Set_Value(this.PointToScreen(ptMouse_Up), "Mirror angle (degrees)",
        mirrorPressed.Angle_Degree, -180, 180, "F3", "From [-180, 180] range");
      if (DialogResult.OK == dlg.ShowDialog()) {
        mirrorPressed.Angle = MoveGraphLibrary.Auxi_Convert.DegreeToRadian(dlg.NewValue);
        // On overlap the mirror has already been put back by the check, and the message only tells
        // the user.
        if (Mirror_ForbiddenPlacement()) {
          // Не позволено - вызывается сообщение
          MessageBox.Show("The proposed mirror turn results in overlapping of optical elements",
          "Wrong angle", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        UpdatePositioning();
      }
      RayRoute();
      Invalidate();
    }
    private void Click_miHor_Mirror(object sender, System.EventArgs e) {
      // Setting Horizontal turns the mirror, and the same overlap check may then turn it back.
      mirrorPressed.Horizontal = true;
      if (Mirror_ForbiddenPlacement()) {
        // Не позволено - вызывается сообщение
        MessageBox.Show("The proposed mirror turn results in overlapping of optical elements",
        "Forbidden turn", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      RayRoute();
      UpdatePositioning();
    }
    private void Click_miVer_Mirror(object sender, System.EventArgs e) {
      // Same as the horizontal case, with a vertical turn.
      mirrorPressed.Vertical = true;
      if (Mirror_ForbiddenPlacement()) {
        // Не позволено - вызывается сообщение
        MessageBox.Show("The proposed mirror turn results in overlapping of optical elements",
        "Forbidden turn", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      RayRoute();
      UpdatePositioning();
    }
    private void Click_miDelete_Mirror(object sender, System.EventArgs e) {
      // Removes the mirror and its list row at index + 1 together, so the list stays aligned with
      // m_mirrors, and then clears the selection.
      m_mirrors.RemoveAt(iMirrorSelected);
      listElements.DeleteString(iMirrorSelected + 1);
      listElements.UpdateTextPlace();
      listElements.SelectedIndex = -1;
      FillPositioning();
      RayRoute();
      RenewMover();
    }
    #endregion

    #region > Flashlight
    /// <summary>
    /// The two checks show whether the flashlight is horizontal or vertical right now.
    /// </summary>
    private void Opening_menuOnFlashlight(object sender, System.ComponentModel.CancelEventArgs e) {
      ToolStripItemCollection subMenus = menuOnFlashlight.Items;
      ((ToolStripMenuItem)subMenus["miHor_Flashlight"]).Checked = m_source.Horizontal;
      ((ToolStripMenuItem)subMenus["miVer_Flashlight"]).Checked = m_source.Vertical;
    }
    private void Click_miSetPosition_Flashlight(object sender, System.EventArgs e) {
      PointF pt = m_source.RaySource;
      // The new position must lie at least 30 px inside the client area.
      MoveGraphLibrary.Form_Set_Position dlg = new MoveGraphLibrary.Form_Set_Position(this.PointToScreen(Point.Round(pt)),
        "Set position", pt, 30, this.ClientRectangle.Width - 30,
        30, this.ClientRectangle.Height - 30, "F2");
      if (DialogResult.OK == dlg.ShowDialog()) {
        // The new position is applied first and undone by the check when it overlaps a mirror.
        m_source.RaySource = dlg.NewValue;
        if (Flashlight_ForbiddenPlacement()) {
          MessageBox.Show("The proposed change of position results in overlapping of optical elements",
          "Forbidden move", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        UpdatePositioning();
      }
      RayRoute();
      Invalidate();
    }
    private void Click_miSetAngle_Flashlight(object sender, System.EventArgs e) {
      // The angle is entered in degrees and stored in radians; an overlapping turn is undone by
      // the check.
      MoveGraphLibrary.Form_Set_Value dlg = new MoveGraphLibrary.Form_Set_Value(this.PointToScreen(ptMouse_Up),
        "Flashlight angle", m_source.Angle_Degree, -180, 180, "F3", "From [-180, 180] range");
      if (DialogResult.OK == dlg.ShowDialog()) {
        m_source.Angle = MoveGraphLibrary.Auxi_Convert.DegreeToRadian(dlg.NewValue);
        if (Flashlight_ForbiddenPlacement()) {
          MessageBox.Show("The proposed flashlight turn results in overlapping of optical elements",
          "Forbidden turn", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        UpdatePositioning();
      }
      RayRoute();
      Invalidate();
    }
    private void Click_miHor_Flashlight(object sender, System.EventArgs e) {
      // Sets the flashlight horizontal; the check may undo it.
      m_source.Horizontal = true;
      if (Flashlight_ForbiddenPlacement()) {
        MessageBox.Show("The proposed flashlight turn results in overlapping of optical elements",
        "Forbidden turn", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      RayRoute();
      UpdatePositioning();
    }
    private void Click_miVer_Flashlight(object sender, System.EventArgs e) {
      // Sets the flashlight vertical; the check may undo it.
      m_source.Vertical = true;
      if (Flashlight_ForbiddenPlacement()) {
        MessageBox.Show("The proposed flashlight turn results in overlapping of optical elements",
        "Forbidden turn", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      RayRoute();
      UpdatePositioning();
    }
    #endregion
    #region > ListBox
    /// <summary>
    /// Only the element list's font changes; the other controls keep theirs.
    /// </summary>
    private void Click_miFont_ListBox(object sender, System.EventArgs e) {
      FontDialog dlg = new FontDialog();
      dlg.Font = listElements.Font;
      if (dlg.ShowDialog() == DialogResult.OK) {
        listElements.Font = dlg.Font;
        Invalidate();
      }
    }
    #endregion
    #region > ListView
    private void Click_miModify_ListView(object sender, System.EventArgs e) {
      // The tuning form uses the same ParamsChanged callback as the mirror form.
      listviewPressed.Modify(new System.EventHandler(ParamsChanged),
        PointToScreen(ptMouse_Up));
    }
    private void Click_miDefaultView_ListView(object sender, System.EventArgs e) {
      // Rebuilds the table at its current place, fills it from the strWay texts still held, and
      // registers it again because it is a new object.
      DefaultView_listRay(listRay.Location);
      Fill_listRay();
      RenewMover();
    }
    #endregion
    #region > Comment
    /// <summary>
    /// The check shows whether the pressed comment is horizontal.
    /// </summary>
    private void Opening_menuOnComment(object sender, System.ComponentModel.CancelEventArgs e) {
      ToolStripItemCollection subMenus = menuOnComment.Items;
      ((ToolStripMenuItem)subMenus["miHorizontal_Cmnt"]).Checked = cmntPressed.Horizontal;
    }
    private void Click_miFont_Cmnt(object sender, System.EventArgs e) {
      FontDialog dlg = new FontDialog();
      dlg.Font = cmntPressed.Font;
      if (dlg.ShowDialog() == DialogResult.OK) {
        cmntPressed.Font = dlg.Font;
        Invalidate();
      }
    }
    private void Click_miColor_Cmnt(object sender, System.EventArgs e) {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = cmntPressed.Color;
      if (dlg.ShowDialog() == DialogResult.OK) {
        cmntPressed.Color = dlg.Color;
        Invalidate();
      }
    }
    private void Click_miHorizontal_Cmnt(object sender, System.EventArgs e) {
      // This item only sets the comment horizontal; it never clears it.
      cmntPressed.Horizontal = true;
      Invalidate();
    }
    #endregion
    #region > Circle
    private void Click_miColor_Circle(object sender, System.EventArgs e) {
      ColorDialog dlg = new ColorDialog();
      // Changes the color of the positioning control's circle area.
      dlg.Color = m_positioning.AreaColor;
      if (dlg.ShowDialog() == DialogResult.OK) {
        m_positioning.AreaColor = dlg.Color;
        Invalidate();
      }
    }
    #endregion
    #region > Group
    private void Click_miModify_Group(object sender, System.EventArgs e) {
      // Group changes only need a repaint, so this callback does not re-register objects.
      m_group.Modify(new System.EventHandler(GroupParamsChanged),
        PointToScreen(ptMouse_Up));
    }
    private void GroupParamsChanged(object sender, System.EventArgs ea) {
      Invalidate();
    }
    private void Click_miFrameByElements(object sender, System.EventArgs e) {
      // Refits the frame around its parts, then registers the objects again.
      m_group.FrameByElements();
      RenewMover();
    }
    private void Click_miDefaultView_group(object sender, System.EventArgs e) {
      // Rebuilds the group and both parts at the current location. This also selects mirror 0
      // (list item 1) and sets iMirrorSelected to 0.
      DefaultView_group(m_group.Location);
      RenewMover();
    }
    #endregion

    /// <summary>
    /// Sets the checks from the current flags and decides whether a reversed route can be offered.
    /// Reverse route is enabled only when there are at least 3 route points and a trial flashlight
    /// at the computed place crosses no mirror.
    /// </summary>
    private void Opening_menuOnEmpty(object sender, System.ComponentModel.CancelEventArgs e) {
      ToolStripItemCollection subMenus = menuOnEmpty.Items;
      ((ToolStripMenuItem)subMenus["miRotatableMirrors"]).Checked = bRotatableMirrors;
      ((ToolStripMenuItem)subMenus["miShowNames"]).Checked = bShowNames;
      ((ToolStripMenuItem)subMenus["miShowArrows"]).Checked = bDirectionMarks;
      ((ToolStripMenuItem)subMenus["miMarkSelectedPoint"]).Checked = bMarkSelectedPoint;
      ((ToolStripMenuItem)subMenus["miShowGrid"]).Checked = bShowGrid;
      subMenus["miGridPen"].Enabled = bShowGrid;

      // Условия запрета
      bool bAllowed = false;
      if (ptsRay.Count >= 3) {
        int i = ptsRay.Count - 1, j = i - 1;
        PointF ptCross;
        // An end point outside the client area is replaced by the first crossing of the last leg
        // with the client rectangle.
        if (!ClientRectangle.Contains(Point.Round(ptsRay[i]))) {
          ptCross = MoveGraphLibrary.Auxi_Geometry.Crossing_SegmentRectangle(
            this.ClientRectangle, ptsRay[j], ptsRay[i])[0];
        } else {
          ptCross = ptsRay[i];
        }
        // The reverse angle points from the end back toward the previous point, and the new source
        // is set Length_Full + 10 px back along that leg.
        angleReverse 
          = MoveGraphLibrary.Auxi_Geometry.Angle(ptCross, ptsRay[j]);
        ptReverse = MoveGraphLibrary.Auxi_Geometry.PointToPoint(ptCross, angleReverse,
          Flashlight.Length_Full + 10);
        // A trial flashlight is built only to get its border for the mirror test; it is not added
        // to the scene.
        Flashlight f = new Flashlight(this, mover, ptReverse,
          MoveGraphLibrary.Auxi_Convert.RadianToDegree(angleReverse));
        // Проверка на касание зеркала
        PointF[] ptsCur = f.BorderLoop; PointF ptCr;
        bAllowed = true;
        foreach (Mirror_Plane m in m_mirrors)
          if (MoveGraphLibrary.Auxi_Geometry.Crossing_Polylines(ptsCur, m.BorderLoop, out ptCr)) { bAllowed = false; break; }
      }
      subMenus["miReverseRoute"].Enabled = bAllowed;
    }

    // ==== Изменение системы зеркал
    private void Click_miAddMirror(object sender, System.EventArgs e) {
      PointF ptCross;
      // Проверка на попадание
      Mirror_Plane mirror = new Mirror_Plane(this, mover, ptMouse_Up, lenMirror_default, 0, MoveGraphLibrary.Auxi_Common.strAlphabet[iNew]);
      iNew = (iNew + 1) % MoveGraphLibrary.Auxi_Common.strAlphabet.Length;
      mirror.Rotatable = bRotatableMirrors;
      mirror.ShowName = bShowNames;
      PointF[] ptsObj = mirror.BorderLoop;
      // Касание с уже существующим зеркалом
      foreach (Mirror_Plane m in m_mirrors)
        if (MoveGraphLibrary.Auxi_Geometry.Crossing_Polylines(m.BorderLoop, ptsObj, out ptCross)) {
          MessageBox.Show("New mirror cannot be added at the selected point because" +
            " it will overlap with an existing mirror", "Problem with new mirror",
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }
      // Касание с источником
      if (MoveGraphLibrary.Auxi_Geometry.Crossing_Polylines(m_source.BorderLoop, ptsObj, out ptCross)) {
        MessageBox.Show("New mirror cannot be added at the selected point because" +
          " it will overlap with the flash-light", "Problem with new mirror",
          MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      // An accepted mirror takes the sample's visual parameters and goes at the end, so its list
      // row is the last one.
      mirror.CopyVisualParams(mirrorSample);
      m_mirrors.Add(mirror);
      // Перестроить список в группе
      listElements.Items.Add("Mirror " + mirror.Name);
      listElements.UpdateTextPlace();
      // Selects the new mirror and maps the list index back to its mirror index.
      listElements.SelectedIndex = listElements.Items.Count - 1;
      iMirrorSelected = (listElements.SelectedIndex > 0 ? listElements.SelectedIndex - 1 : -1);
      FillPositioning();

      // Пересчет траектории
      RayRoute();
      RenewMover();
    }
    private void Click_miRotatableMirrors(object sender, System.EventArgs e) {
      // The flag is toggled and pushed to every mirror; the sample is left unchanged.
      bRotatableMirrors = !bRotatableMirrors;
      // Согласовать
      foreach (Mirror_Plane m in m_mirrors) m.Rotatable = bRotatableMirrors;
    }
    private void Click_miShowNames(object sender, System.EventArgs e) {
      // The names flag is applied to the sample as well, so mirrors added later follow it.
      bShowNames = !bShowNames; mirrorSample.ShowName = bShowNames;
      foreach (Mirror_Plane m in m_mirrors) m.ShowName = bShowNames; Invalidate();
    }
    // Параметры относящиеся к виду лучей
    private void DropDownOpening_miRayWidth(object sender, System.EventArgs e) {
      // Widths are cut to whole numbers before comparing, so a width of 3 checks neither item.
      ToolStripMenuItem miParent = (ToolStripMenuItem)sender;
      ToolStripItemCollection subMenus = miParent.DropDownItems;
      ((ToolStripMenuItem)subMenus[0]).Checked = ((int)penRay.Width == 1);
      ((ToolStripMenuItem)subMenus[1]).Checked = ((int)penRay.Width == 2);
    }
    private void Click_miRayWidth_1(object sender, System.EventArgs e) {
      penRay.Width = 1; Invalidate();
    }
    private void Click_miRayWidth_2(object sender, System.EventArgs e) {
      penRay.Width = 2; Invalidate();
    }
    private void Click_miColor_Ray(object sender, System.EventArgs e) {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = penRay.Color;
      if (dlg.ShowDialog() == DialogResult.OK) {
        // The arrowhead brush is changed together with the pen so arrows keep the ray color.
        penRay.Color = dlg.Color;
        brushTriangles.Color = penRay.Color;
        Invalidate();
      }
    }
    private void Click_miShowArrows(object sender, System.EventArgs e) {
      bDirectionMarks = !bDirectionMarks; Invalidate();
    }
    private void Click_miMarkSelectedPoint(object sender, System.EventArgs e) {
      bMarkSelectedPoint = !bMarkSelectedPoint; Invalidate();
    }
    private void Click_miFont(object sender, System.EventArgs e) {
      FontDialog dlg = new FontDialog();
      dlg.Font = fntSelected;
      if (dlg.ShowDialog() == DialogResult.OK) {
        // The chosen font goes to the mirror names, both lists, the positioning control and the
        // group title.
        fntSelected = dlg.Font;
        // Изменить этот параметр для всех зеркал
        foreach (Mirror_Plane m in m_mirrors) m.Font_Name = fntSelected;
        listRay.Font = fntSelected;
        listElements.Font = fntSelected;
        m_positioning.Font = fntSelected;
        m_group.TitleFont = fntSelected;
        Invalidate();
      }
    }
    private void Click_miShowGrid(object sender, System.EventArgs e) {
      bShowGrid = !bShowGrid; Invalidate();
    }
    private void Click_miGridPen(object sender, System.EventArgs e) {
      Form_Tuning_Grid dlg = new Form_Tuning_Grid(this.PointToScreen(ptMouse_Up), penGrid);
      if (DialogResult.OK == dlg.ShowDialog()) {
        // Only the color and dash style are copied; the grid pen keeps its width.
        penGrid.Color = dlg.Pen.Color; penGrid.DashStyle = dlg.Pen.DashStyle;
        Invalidate();
      }
    }
    private void Click_miReverseRoute(object sender, System.EventArgs e) {
      // Uses the values computed when the general menu opened.
      m_source.RaySource = ptReverse;
      m_source.Angle = angleReverse;
      listElements.SelectedIndex = 0;
      FillPositioning();
      RayRoute();
      RenewMover();
    }
    private void Click_miDefaultView(object sender, System.EventArgs e) {
      // Clears the view name, rebuilds the default scene, resyncs the arrow color and refreshes
      // everything.
      strCurViewName = "";
      UpdateTitle();
      DefaultView();
      FillPositioning();
      brushTriangles.Color = penRay.Color;
      RayRoute();
      RenewMover();
    }

    private void SaveIntoRegistry() {
      SaveView("");
    }
    // Сохранить вид в регистре. Если имя не задано, то вид из сеанса
    private void SaveView(string name) {
      int nViewNamesCount = 0;
      string strCurRegKey;
      if (string.IsNullOrEmpty(name)) {
        strCurRegKey = Form_Main.strRegKey + strAddRegKey;
        nViewNamesCount = m_viewNames.Count;
      } else {
        strCurRegKey = Form_Main.strRegKey + strAddRegKey_forViews + name;
        nViewNamesCount = 0;
      }
      Microsoft.Win32.RegistryKey rk = null;
      try {
        rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strCurRegKey);
        if (rk != null) {
          // Twenty-six strings in fixed positions; the index list in RestoreView gives the meaning
          // of each position.
          string[] saveState = new string[] {
            m_version.ToString(),
            ClientSize.Width.ToString(), ClientSize.Height.ToString(),
            fntSelected.Name.ToString(), fntSelected.SizeInPoints.ToString(), ((int)(fntSelected.Style)).ToString(),
            // Перо и сетка
            penRay.Color.A.ToString(), penRay.Color.R.ToString(), penRay.Color.G.ToString(), penRay.Color.B.ToString(),
            penRay.Width.ToString(), ((int)penRay.DashStyle).ToString(),
            bShowGrid.ToString(),
            penGrid.Color.A.ToString(), penGrid.Color.R.ToString(), penGrid.Color.G.ToString(), penGrid.Color.B.ToString(),
            penGrid.Width.ToString(), ((int)penGrid.DashStyle).ToString(),
            bShowNames.ToString(), bRotatableMirrors.ToString(), bDirectionMarks.ToString(),
            iNew.ToString(), m_mirrors.Count.ToString(),
            nViewNamesCount.ToString(), bMarkSelectedPoint.ToString()
          };
          rk.SetValue(nameMain, saveState, Microsoft.Win32.RegistryValueKind.MultiString);

          mirrorSample.IntoRegistry(rk, "Sample");
          listRay.IntoRegistry(rk, "listRay");
          m_source.IntoRegistry(rk, "source");
          listElements.IntoRegistry(rk, "listElements");
          m_positioning.IntoRegistry(rk, "Pos");
          m_group.IntoRegistry(rk, "m_group");
          // Mirrors are stored under their indices "0", "1" and so on, and RestoreView reads them
          // back by the count at index 23.
          for (int i = 0; i < m_mirrors.Count; ++i) m_mirrors[i].IntoRegistry(rk, i.ToString());
          if (nViewNamesCount > 0) rk.SetValue(nameViewNames, m_viewNames.ToArray(), Microsoft.Win32.RegistryValueKind.MultiString);
        }
      } catch {
        // Отказ, некуда отдать предложение по графическим настройкам окна!
      } finally {
        if (rk != null) rk.Close();
      }
    }
    private void RestoreFromRegistry() {
      RestoreView("");
    }
    // Восстановить признаваемый по имени вид в регистре. Если имя не задано, то сеансовый вид
    private void RestoreView(string name) {
      // Picks the session key for an empty name, or else the named view's subkey.
      string strCurRegKey = string.IsNullOrEmpty(name)?
        Form_Main.strRegKey + strAddRegKey:
        Form_Main.strRegKey + strAddRegKey_forViews + name;
      Microsoft.Win32.RegistryKey rk = null;
      try {
        rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strCurRegKey);
        if (rk != null) {
          // Throws when the value is absent or has another type; the catch then leaves bRestored
          // false.
          string[] storedStates = (string[])rk.GetValue(nameMain);
          // 0 - m_version, 1, 2 - Width, Height, 3, 4, 5 - fnt, Size, FontStyle,
          // 6...9 - alpha+color, 10 - width, 11 - dash style, 12 - grid bool,
          // 13...16 - alpha+color, 17 - width, 18 - dash style,
          // 19 - bool place names, 20 - bool Rotatable, 21 - bool direction marks, 22 - iNew,
          // 23 - count of mirrors, 24 - Saved Views Count, 25 - bool MarkSelectedPoint
          // Если какие-то проблемы, то Exception и оставляем дефолтный вид
          if (storedStates != null && storedStates.Length >= 25 &&
            Convert.ToInt32(storedStates[0]) >= m_version) {
            // Each value is assigned as soon as it is read, so settings read before a failing step
            // stay applied.
            ClientSize = MoveGraphLibrary.Auxi_Convert.ToSize(storedStates, 1);
            Font fnt = MoveGraphLibrary.Auxi_Convert.ToFont(storedStates, 3);
            Pen pRay = MoveGraphLibrary.Auxi_Convert.ToPen(storedStates, 6);
            bShowGrid = Convert.ToBoolean(storedStates[12]);
            Pen pGrid = MoveGraphLibrary.Auxi_Convert.ToPen(storedStates, 13);
            bShowNames = Convert.ToBoolean(storedStates[19]);
            bRotatableMirrors = Convert.ToBoolean(storedStates[20]);
            bDirectionMarks = Convert.ToBoolean(storedStates[21]);
            // The modulo keeps iNew a valid index into the alphabet.
            iNew = Convert.ToInt32(storedStates[22]) % MoveGraphLibrary.Auxi_Common.strAlphabet.Length;
            if (fnt == null || pRay == null || pGrid == null) return;
            fntSelected = fnt; penRay = pRay; penGrid = pGrid;

            // Пытаемся восстановить параметры объектов последней конфигурации
            // Если какая-то проблема - то отдается дефолтный вид
            mirrorSample = Mirror_Plane.FromRegistry(this, mover, rk, "Sample");
            listRay = MoveGraphLibrary.ListView_Uni.FromRegistry(this, mover, rk, "listRay");
            m_source = Flashlight.FromRegistry(this, mover, rk, "source");
            listElements = MoveGraphLibrary.ListBox_Uni.FromRegistry(this, mover, rk, "listElements");
            m_positioning = MoveGraphLibrary.PositionAdjustment_Uni.FromRegistry(this, mover, rk, "Pos");
            // Any missing part ends the restore with bRestored false.
            if (mirrorSample == null || listRay == null || m_source == null || listElements == null ||
              m_positioning == null) return;
            m_group = MoveGraphLibrary.Group_Uni.FromRegistry(this, mover, rk, "m_group",
              ElemsArea_group, DrawElems_group, SynchroMove_group,
              FrameChanged_group, IntoMover_group);
            if (m_group == null) return;

            // Mirrors that fail to read are skipped, and the restore stops if none remain.
            int n = Convert.ToInt32(storedStates[23]);
            // Восстановление зеркал
            m_mirrors.Clear();
            Mirror_Plane m;
            for (int i = 0; i < n; ++i) {
              m = Mirror_Plane.FromRegistry(this, mover, rk, i.ToString());
              if (m != null) m_mirrors.Add(m);
            }
            if (m_mirrors.Count == 0) return;
            int nSavedViews = Convert.ToInt32(storedStates[24]);
            // Names are read only when the stored count is positive, which holds only for the
            // session key; empty names are skipped.
            if (nSavedViews > 0) {
              string[] names = (string[])rk.GetValue(nameViewNames);
              for (int i = 0; i < names.Length; ++i) if (!string.IsNullOrEmpty(names[i])) m_viewNames.Add(names[i]);
            }
            // Index 25 is read last, after the mirrors.
            bMarkSelectedPoint = Convert.ToBoolean(storedStates[25]);

            // Set only when every step has finished, so OnLoad uses the defaults in any other
            // case.
            bRestored = true;
          }
        }
      } catch {
        // Что-то не то - используем дефолтный вид
      } finally {
        if (rk != null) rk.Close();
      }
    }

    #region > ДАННЫЕ
    // =================== ДАННЫЕ
    // Для Load_Save
    public static string strAddRegKey = "Form_Mirrors_Plane";
    /// <summary>
    /// File filter shared by the open and save dialogs.
    /// </summary>
    const string strFilter = "Form files(*.bin)|*.bin|All files(*.*)|*.*";
    const string nameMain = "Main";
    const string nameViewNames = "ViewNames";
    /// <summary>
    /// Files and registry data with a lower version are rejected, so raising this number
    /// invalidates every earlier save.
    /// </summary>
    const int m_version = 811;
    #endregion
  }
}
