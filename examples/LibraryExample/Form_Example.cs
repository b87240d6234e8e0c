/*
 * Builds one form holding a wide set of library objects and registers them in a single Mover. It
 * then routes the form's mouse events through that Mover. A press catches an object and lets the
 * listed types prepare through Press; moves drag it, and a release finishes it. A right click that
 * hardly moves opens a menu built from the object's type, or from its parent's type when the
 * object has none. Dialogs report changes through Redraw, or through RenewMover when they add or
 * remove parts, so the mover is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MoveGraphLibrary;

namespace LibraryExample
{
	/// <summary>
	/// The library's example: one form with one Mover and one object of each kind that the program
	/// never makes. The left button drags an object, the right button drags or turns it where the
	/// object allows; a right click opens a menu of the object's dialogs.
	/// </summary>
	public class Form_Example : Form
	{
		Mover mover;
		/// <summary>
		/// Saved at each press so OnMouseUp can tell a right click from a right drag.
		/// </summary>
		Point ptMouse_Down;

		Plot plot;
		Scale_Numbers scaleHor, scaleVer;
		PlotsArea_Uni areaUni;
		PlotsArea area;
		Plot_Adh plotAdh;
		TextScale textscale;
		BarChart chart;
		BarChart_Adh chartAdh;
		PieChart pie;
		RingSet rings;
		XYZcoordinates xyz;
		Skyscrapers sky;
		Trackbar trackbar;
		Label_Uni label;
		Label_GR labelGR;
		Comment_Adh comment;
		Comment_toCircle_Uni commentToCircle;
		Dominant_CommentedControlLTP dominant;
		Rectangle_DualMove rect;
		Ring_DualMove ring;
		Strip_DualMove strip;
		Line_Infinite_Uni line;
		Rectangle_Image_Uni image;
		ResizableRectangle_Commented resizable;
		FilenameViewer viewer;

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new Form_Example());
		}

		public Form_Example()
		{
			Text = "MoveGraphLibrary example";
			ClientSize = new Size(1240, 940);
			// Double buffering keeps the many redraws during a drag from flickering.
			DoubleBuffered = true;
			mover = new Mover(this);
			Font fnt = Font;
			string[] texts = new[] { "A", "B", "C" };
			double[,] values = new double[,] { { 1, 2, 3 }, { 2, 3, 1 } };
			List<Color> colors = new List<Color> { Color.Red, Color.Blue };

			// ---------------------------------------------------        plots and scales
			plot = new Plot(this, new RectangleF(70, 30, 260, 170));
			RectangleF rcScales = new RectangleF(420, 30, 220, 170);
			scaleHor = new Scale_Numbers(this, mover, 0, 100, GridOrigin.ByStep, 20, rcScales, Side.S);
			scaleVer = new Scale_Numbers(this, mover, 10, -10, GridOrigin.ByMinLines, 4, rcScales, Side.W);
			areaUni = new PlotsArea_Uni(this, mover, new RectangleF(70, 290, 250, 150));
			area = new PlotsArea(this, mover, new RectangleF(410, 290, 250, 150));
			plotAdh = new Plot_Adh(this, mover, new RectangleF(750, 290, 250, 150));
			textscale = new TextScale(this, new[] { "Mon", "Tue", "Wed" }, new RectangleF(720, 60, 240, 40), LineDir.Hor, 1.0);

			// ---------------------------------------------------        charts
			chart = new BarChart(this, new RectangleF(70, 540, 250, 140), texts, values, 0, 5, colors);
			// The arrays are cloned so the two charts do not share texts and values.
			chartAdh = new BarChart_Adh(this, new RectangleF(410, 540, 250, 140), (string[]) texts.Clone(), (double[,]) values.Clone(), 0, 5, colors);
			pie = new PieChart(this, new PointF(800, 610), 70, 0, new double[] { 1, 2, 3 }, new[] { "x", "y", "z" });
			PointF ptC = new PointF(1070, 610);
			rings = new RingSet(this, new List<RingArea> { new RingArea(this, ptC, 40, 70, 0, new double[] { 1, 2 }, new[] { "a", "b" }),
			                                               new RingArea(this, ptC, 70, 100, 30, new double[] { 3, 1, 2 }, null) });
			xyz = new XYZcoordinates(new PointF(200, 910), 0.4, 1.1, 150, 100, 100);
			// The towers are built over xyz, and the same coordinates object is passed to their
			// dialog.
			sky = new Skyscrapers(xyz, new double[,] { { 1, 2, 3 }, { 3, 2, 1 } }, new[] { "r1", "r2" }, new[] { "c1", "c2", "c3" });

			// ---------------------------------------------------        controls, labels and comments
			trackbar = new Trackbar(this, new Rectangle(420, 740, 250, 40), 0.5, Side.N, 0.3, true, 4, 8, 11, null);
			label = new Label_Uni(this, mover, new RectangleF(1000, 30, 120, 30), "Label", fnt, Color.Black, RectFrameType.Line);
			labelGR = new Label_GR(this, mover, new RectangleF(1000, 120, 120, 30), "Label", fnt, Color.Black, Side.N, SideAlignment.Left, 2, "comment", fnt);
			comment = new Comment_Adh(this, mover, new PointF(1060, 200), "Comment");
			commentToCircle = new Comment_toCircle_Uni(this, mover, new PointF(1130, 350), 50, 45, 1.5, TextBasis.M, "text", fnt, 0, Color.Black);
			TextBox textbox = new TextBox { Bounds = new Rectangle(440, 850, 120, 22) };
			Button button = new Button { Bounds = new Rectangle(600, 848, 80, 26), Text = "Button" };
			Controls.AddRange(new Control[] { textbox, button });
			dominant = new Dominant_CommentedControlLTP(this, new CommentedControlLTP(this, textbox, Side.N, "text"), new SolitaryControl(button));

			// ---------------------------------------------------        shapes
			rect = new Rectangle_DualMove(this, mover, new PointF(720, 740), 80, 50, Color.Green);
			ring = new Ring_DualMove(this, mover, new PointF(880, 770), 20, 40, 0, Color.Blue);
			strip = new Strip_DualMove(this, mover, new PointF(960, 760), new PointF(1080, 790), 12, Color.Orange);
			line = new Line_Infinite_Uni(this, mover, new PointF(100, 500), LineDir.Hor, Pens.Red);
			image = new Rectangle_Image_Uni(this, mover, new PointF(1130, 740), 50, "", SystemIcons.Information.ToBitmap(), 4.0 / 3);
			// The lambda reads the resizable field when it draws, after the assignment has
			// finished.
			resizable = new ResizableRectangle_Commented(new RectangleF(720, 840, 120, 60), g => g.FillRectangle(Brushes.LightGreen, resizable.Rectangle));
			viewer = new FilenameViewer(this, new PointF(880, 870), 300);

			// All objects must exist before this, since RenewMover registers every one of them.
			RenewMover();
			Paint += OnPaint;
			MouseDown += OnMouseDown;
			MouseMove += OnMouseMove;
			MouseUp += OnMouseUp;
		}

		// -------------------------------------------------        RenewMover
		/// <summary>
		/// Fills the mover; the dialogs call it back when they add or remove parts (comments, scales).
		/// </summary>
		void RenewMover()
		{
			// The mover is cleared and filled again, and the order of insertion sets each object's
			// index. Comments are added just ahead of the chart they belong to.
			mover.Clear();
			label.IntoMover(mover, mover.Count);
			labelGR.IntoMover(mover, mover.Count);
			mover.Add(comment);
			mover.Add(commentToCircle);
			dominant.IntoMover(mover, mover.Count);
			trackbar.IntoMover(mover, mover.Count);
			image.IntoMover(mover, mover.Count);
			resizable.IntoMover(mover, mover.Count);
			viewer.IntoMover(mover, mover.Count);
			mover.Add(rect);
			mover.Add(ring);
			mover.Add(strip);
			scaleHor.IntoMover(mover, mover.Count);
			scaleVer.IntoMover(mover, mover.Count);
			textscale.IntoMover(mover, mover.Count);
			plot.IntoMover(mover, mover.Count);
			areaUni.IntoMover(mover, mover.Count);
			area.IntoMover(mover, mover.Count);
			plotAdh.IntoMover(mover, mover.Count);
			foreach (GraphicalObject c in chart.Comments) mover.Add(c);
			mover.Add(chart);
			foreach (GraphicalObject c in chartAdh.Comments) mover.Add(c);
			mover.Add(chartAdh);
			foreach (GraphicalObject c in pie.Comments) mover.Add(c);
			foreach (GraphicalObject c in pie.SectorComments) mover.Add(c);
			mover.Add(pie);
			foreach (GraphicalObject c in rings.Comments) mover.Add(c);
			mover.Add(rings);
			mover.Add(sky);
			mover.Add(line);
			// Invalidate repaints the form after the mover is refilled.
			Invalidate();
		}

		/// <summary>
		/// Has the EventHandler shape, so dialogs can take it for their Changed event.
		/// </summary>
		void Redraw(object sender, EventArgs e)
		{
			Invalidate();
		}

		void OnPaint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// GDI+ paints later calls over earlier ones, so the infinite line drawn first lies
			// under everything else.
			line.Draw(g);
			plot.Draw(g);
			// Draws the sine curve in the plot with auxiliary settings built from 0.
			plot.DrawYofX(g, new PlotAuxi(0), Math.Sin);
			scaleHor.Draw(g);
			scaleVer.Draw(g);
			areaUni.Draw(g);
			area.Draw(g);
			plotAdh.Draw(g);
			textscale.Draw(g);
			chart.Draw(g);
			chartAdh.Draw(g);
			pie.Draw(g);
			rings.Draw(g);
			sky.Draw(g);
			trackbar.Draw(g);
			label.Draw(g);
			labelGR.Draw(g);
			comment.Draw(g);
			commentToCircle.Draw(g);
			dominant.Draw(g);
			rect.Draw(g);
			ring.Draw(g);
			strip.Draw(g);
			image.Draw(g);
			resizable.Draw(g);
			viewer.Draw(g);
		}

		// -------------------------------------------------        mouse
		void OnMouseDown(object sender, MouseEventArgs e)
		{
			ptMouse_Down = e.Location;
			// Only the types listed below get a Press. Other caught objects are moved by the mover
			// alone. The first matching case wins.
			if (mover.Catch(e.Location, e.Button))
			{
				int node = mover.CaughtNode;
				switch (mover.CaughtSource)
				{
					case Scale_Numbers s: s.Press(e.Location, e.Button, node); break;
					case Scale_Linear_Uni s: s.Press(e.Location, e.Button, node); break;
					case PlotsArea_Uni a: a.Press(e.Location, e.Button, node); break;
					case Label_Uni l: l.Press(e.Location, e.Button, node); break;
					case Comment_Adh c: c.Press(e.Location, e.Button, node); break;
					case Rectangle_Uni r: r.Press(e.Location, e.Button, node); break;
					case Ring_Uni r: r.Press(e.Location, e.Button, node); break;
					case Strip_Uni s: s.Press(e.Location, e.Button, node); break;
					case Line_Infinite_Uni l: l.Press(e.Location, e.Button, node); break;
					case Rectangle_Image_Uni r: r.Press(e.Location, e.Button, node); break;
				}
			}
		}

		void OnMouseMove(object sender, MouseEventArgs e)
		{
			// Repaints only when the mover reports that something moved.
			if (mover.Move(e.Location))
				Invalidate();
		}

		void OnMouseUp(object sender, MouseEventArgs e)
		{
			// A release with nothing caught needs no further work.
			if (!mover.Release())
				return;
			GraphicalObject go = mover.ReleasedSource;
			(go as Comment_Adh)?.Release();
			(go as Line_Infinite_Uni)?.Release();
			// A right release within 3 pixels of its press counts as a click and asks for a menu.
			if (e.Button == MouseButtons.Right && Auxi_Geometry.Distance(ptMouse_Down, e.Location) <= 3)
			{
				ContextMenuStrip menu = ObjectMenu(go, PointToScreen(e.Location));
				int iParent = mover.FoundByID(go.ParentID);
				// An object with no menu of its own falls back to its parent's, when ParentID
				// finds one in the mover.
				if (menu.Items.Count == 0 && iParent >= 0)
					menu = ObjectMenu(mover[iParent].Source, PointToScreen(e.Location));
				if (menu.Items.Count > 0)
					menu.Show(this, e.Location);
			}
			Invalidate();
		}

		// -------------------------------------------------        ObjectMenu
		/// <summary>
		/// The object's dialogs: its own opener where it has one, else the dialog made as its
		/// constructor asks. Each dialog opens at the screen point.
		/// </summary>
		ContextMenuStrip ObjectMenu(GraphicalObject go, Point pt)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			// Each item runs its open action when clicked.
			void Item(string text, Action open) { menu.Items.Add(text, null, (s, e) => open()); }
			// Cases are tried in order, so the Scale case guarded by a horizontal direction comes
			// before the unguarded Scale case.
			switch (go)
			{
				case Plot p:
					Item("Plot", () => p.Modify(RenewMover, Redraw, pt));
					Item("Line 0", () => { new Form_MarkedLineParams(p.Lines[0], BackColor, pt).ShowDialog(); Invalidate(); });
					break;
				case Scale s when s.LineDirection == LineDir.Hor:
					Item("Scale", () => { Form_HorScaleParams d = new Form_HorScaleParams(s, "Scale", RenewMover, pt); d.Changed += Redraw; Open(d); });
					break;
				case Scale s:
					Item("Scale", () => { Form_Tuning_VerScale d = new Form_Tuning_VerScale(s, pt); d.Changed += Redraw; Open(d); });
					break;
				case Scale_Numbers s:
					Item("Scale", () => s.Modify(Redraw, pt));
					break;
				case Scale_Linear_Uni s:
					Item("Scale", () => s.Modify(Redraw, pt));
					// Vertical scales get a second item with another dialog.
					if (s.LineDirection == LineDir.Ver)
						Item("Scale (older dialog)", () => { Form_Tuning_ScaleLinearVer d = new Form_Tuning_ScaleLinearVer(s, pt); d.Changed += Redraw; Open(d); });
					break;
				case PlotsArea a:
					Item("Plots area", () => a.Modify(Redraw, pt));
					break;
				case Plot_Adh a:
					Item("Plot", () => a.Modify(Redraw, pt));
					break;
				case PlotsArea_Uni a:
					Item("Plots area", () => a.Modify(Redraw, pt));
					break;
				case TextScale t:
					Item("Text scale", () => t.ParametersDialog(this, RenewMover, Redraw, pt));
					break;
				case BarChart_Adh c:
					Item("Bar chart", () => { Form_Tuning_BarChart d = new Form_Tuning_BarChart(pt); d.InitParams(c); d.Changed += Redraw; Open(d); });
					break;
				case BarChart c:
					Item("Bar chart", () => { Form_BarChartParams d = new Form_BarChartParams(c, "Bars", RenewMover, pt); d.Changed += Redraw; Open(d); });
					Item("Text scale", () => { Form_Tuning_ScaleText d = new Form_Tuning_ScaleText(c.TextScale, pt); d.Changed += Redraw; Open(d); });
					break;
				case PieChart c:
					Item("Pie chart", () => { Form_PieChartParams d = new Form_PieChartParams(c, "Pie", RenewMover, pt); d.Changed += Redraw; Open(d); });
					break;
				case RingSet r:
					Item("Rings", () => { Form_RingSetParams d = new Form_RingSetParams(r, "Rings", RenewMover, pt); d.Changed += Redraw; Open(d); });
					break;
				case Skyscrapers t:
					Item("Towers", () => { Form_SkyscrapersParams d = new Form_SkyscrapersParams(); d.InitParams(t, xyz, "Towers"); d.Changed += Redraw; Open(d); });
					break;
				case Trackbar t:
					Item("Trackbar", () => t.ParametersDialog(this, RenewMover, Redraw, pt));
					break;
				case Label_GR l:
					Item("Label", () => l.Modify(Redraw, pt));
					break;
				case Label_Uni l:
					Item("Label", () => { Form_Tuning_Label_Uni d = new Form_Tuning_Label_Uni(pt); d.InitParams(l); d.Changed += Redraw; Open(d); });
					break;
				case Comment_toCircle_Uni c:
					Item("Comment", () => c.Modify(Redraw, pt));
					Item("Text", () =>
					{
						Form_AddModifyComment d = new Form_AddModifyComment(pt, CommentAction.Modify, "Comment", c.Text, c.Font, c.Color, true);
						// The modal dialog's values are copied back only on OK.
						if (d.ShowDialog() == DialogResult.OK)
						{
							c.Text = d.CommentText; c.Font = d.CommentFont; c.Color = d.CommentClr;
							Invalidate();
						}
					});
					break;
				case Comment_Adh c:
					Item("Comment", () => c.Modify(Redraw, pt));
					Item("Text", () =>
					{
						Form_AddModifyComment_Adh d = new Form_AddModifyComment_Adh(pt, CommentAction.Modify, "Comment", c.TextBasis, c.Text, c.Font, c.Color, true, true);
						if (d.ShowDialog() == DialogResult.OK)
						{
							c.Text = d.CommentText; c.Font = d.CommentFont; c.Color = d.CommentClr; c.TextBasis = d.CommentBasis;
							Invalidate();
						}
					});
					break;
			}
			return menu;
		}

		/// <summary>Shows a dialog that has no opener of its own; the form redraws when it closes.</summary>
		void Open(Form dlg)
		{
			// The owner keeps the modeless dialog above the form. Show returns at once, and the
			// form repaints when the dialog closes.
			dlg.Owner = this;
			dlg.FormClosed += (s, e) => Invalidate();
			dlg.Show();
		}
	}
}
