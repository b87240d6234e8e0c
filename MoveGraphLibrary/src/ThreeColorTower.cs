/*
 * Draws a movable three-faced block with a top face and two side faces, defined by an apex point,
 * offsets to its left and right corners, and a height. Corners computes seven points from these
 * values. Draw, Draw_LowerPlaneEdge and DefineCover all build their polygons from those same
 * points, so the painted faces and the grab areas stay aligned. Moving the apex or changing the
 * height rebuilds the cover, while the color setters only replace a brush or the pen.
 * ValuesOnBorders is a separate read-only holder of four doubles.
 */
namespace MoveGraphLibrary
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	
	
	public struct ValuesOnBorders
	{
		private double fLeft, fRight,
		fTop, fBtm;
		public ValuesOnBorders(double fL,double fR, double fT, double fB)
		{
			fLeft=fL;	fRight=fR;
			fTop=fT;	fBtm=fB;
		}
		public double Left
		{ get {return fLeft;}}
		public double Right
		{ get {return fRight;}	}
		public double Top
		{ get {return fTop;}	}
		public double Bottom
		{ get {return fBtm;}	}
	}
	
	public class ThreeColorTower :  GraphicalObject
	{
		private PointF 
		ptfUpper;

		private float dx_toL, dy_toL,
			dx_toR, dy_toR, height;

		private Color 
			clrTop, clrLeft, clrRight,
			clrEdges;
		private bool bShowEdges;


		private Pen pen;
		private SolidBrush
			brushTop,brushLeft,brushRight;

		public ThreeColorTower (PointF ptfTop, double fxToL, double fyToL,
			double fxToR, double fyToR, double h,
			Color clrT, Color clrL, Color clrR) 
			: base()
		{
			ptfUpper=ptfTop;

			// Offsets are stored as absolute values with floors: at least 4 horizontally, at least
			// 1 vertically and at least 4 for height. For example, fxToL of -2 becomes 4 and fyToL
			// of -3 becomes 3.
			dx_toL= Math.Max(4,Math.Abs(Convert.ToSingle(fxToL)));
			dy_toL= Math.Max(1,Math.Abs(Convert.ToSingle(fyToL)));
			dx_toR= Math.Max(4,Math.Abs(Convert.ToSingle(fxToR)));
			dy_toR= Math.Max(1,Math.Abs(Convert.ToSingle(fyToR)));
			height=Math.Max(4,Math.Abs(Convert.ToSingle(h)));

			clrTop=clrT;
			clrLeft=clrL;
			clrRight=clrR;
			bShowEdges=true;
			clrEdges=Color.DarkGray;

			brushTop =new SolidBrush(clrTop);
			brushLeft=new SolidBrush(clrLeft);
			brushRight=new SolidBrush(clrRight);
			pen=new Pen(clrEdges);
		}

		/// <summary>
		/// Defaults are 12 across and 5 down to each side corner, with a height of 20.
		/// </summary>
		public ThreeColorTower (PointF ptfTop, Color clrT, Color clrL, Color clrR) 
			: this(ptfTop, 12,5, 12,5, 20,
			clrT, clrL, clrR) 
		{
		}

		// These functions define the properties of a rapresentation class
		public PointF Top {
			get {return ptfUpper;}
			set {ptfUpper=value;	DefineCover();}
		}
		public float Height {
		get{return height;	}
		// Applies the same floor as the constructor, so -2 becomes 4. The cover is rebuilt because
		// the side faces stretch with the height.
		set {height=Math.Max(4,Math.Abs(value));	DefineCover();}
		}

		public Color TopColor {
			get {return clrTop;}
			// Only the brush changes here; the shape is untouched, so the cover is not rebuilt.
			set {clrTop=value; brushTop=new SolidBrush(clrTop);}
		}
		public Color LeftColor {
			get {return clrLeft;}
			set {clrLeft=value; brushLeft=new SolidBrush(clrLeft);}
		}
		public Color RightColor {
			get {return clrRight;}
			set {clrRight=value; brushRight=new SolidBrush(clrRight);}
		}
		public Color EdgesColor {
			get {return clrEdges;}
			set {clrEdges=value; pen=new Pen(clrEdges);}
		}
		public bool ShowEdges {
			get {return bShowEdges;}
			set {bShowEdges=value;}
		}

		// For a Rapresentation:
		public void Draw(Graphics grfx)
		{		
			// Given the location, it draws an oggetto
			PointF[]
				ptfs=Corners;
			// Filled areas:
			
			grfx.FillPolygon(brushTop,
				new PointF[] {ptfs[0],ptfs[1],ptfs[2],ptfs[3]});
			// Faces by corner index: top 0-1-2-3, left 1-2-5-6, right 2-3-4-5.
			grfx.FillPolygon(brushLeft,
				new PointF[] {ptfs[1],ptfs[2],ptfs[5],ptfs[6]});
			grfx.FillPolygon(brushRight,
				new PointF[] {ptfs[2],ptfs[3],ptfs[4],ptfs[5]});

			// Edges are optional:
			if (bShowEdges==true) {
				// The polyline runs 0 through 6 in order. The three extra lines close the top's
				// back edge 3-0, the front vertical 2-5 and the left vertical 1-6.
				grfx.DrawLines(pen,ptfs);
				grfx.DrawLine(pen,ptfs[0],ptfs[3]);
				grfx.DrawLine(pen,ptfs[2],ptfs[5]);
				grfx.DrawLine(pen,ptfs[1],ptfs[6]);
			}					
		}

		/// <summary>
		///Draw only edges of the lower plane. It is for Bars to be drawn back
		/// </summary>
		public void Draw_LowerPlaneEdge(Graphics grfx)
		{
			PointF[]
				ptfs=Corners;

			// The fourth point is the apex dropped by height, a bottom corner that Corners does
			// not hold. Returning to point 4 closes the bottom outline.
			grfx.DrawLines(pen,
				new PointF[] {ptfs[4],ptfs[5],ptfs[6],new PointF(
								 ptfs[0].X,ptfs[0].Y+height),ptfs[4]});
		}

		
		public PointF[] Corners {
			get {
			PointF[]
				ptfPoints= new PointF[7];
				
				// Indices 0 to 3 are apex, left, front and right; 4, 5 and 6 are points 3, 2 and 1
				// shifted down by height. With the defaults and apex (100,100): 1 is (88,105), 2
				// is (100,110), 3 is (112,105) and 6 is (88,125).
				ptfPoints[0]=ptfUpper;
				
				ptfPoints[1]=
					new PointF(ptfUpper.X-dx_toL,
					ptfUpper.Y+dy_toL);
				ptfPoints[2]=
					new PointF(ptfUpper.X-dx_toL+dx_toR,
					ptfUpper.Y+dy_toL+dy_toR);
				ptfPoints[3]=
					new PointF(ptfUpper.X+dx_toR,
					ptfUpper.Y+dy_toR);
			
				ptfPoints[4]=
					new PointF(ptfUpper.X+dx_toR,
					ptfUpper.Y+dy_toR+height);
				ptfPoints[5]=
					new PointF(ptfUpper.X-dx_toL+dx_toR,
					ptfUpper.Y+dy_toL+dy_toR+height);
				ptfPoints[6]=
					new PointF(ptfUpper.X-dx_toL,
					ptfUpper.Y+dy_toL+height);

				return ptfPoints;		
			}
		}



		/// <summary>
		/// Builds one node per visible face, numbered 0 for top, 1 for left and 2 for right, using
		/// the same quadrilaterals that Draw fills.
		/// </summary>
		public override void DefineCover ()
		{
			PointF[]
				ptfPoints=Corners;

			// There are 3 nodes
			CoverNode[]
				nodes=new CoverNode[3] {
					new CoverNode(0,new PointF[4]
					{ptfPoints[0],ptfPoints[1],ptfPoints[2],ptfPoints[3]}, Cursors.Hand),
					new CoverNode(1,new PointF[4]
					{ptfPoints[1],ptfPoints[2],ptfPoints[5],ptfPoints[6]}, Cursors.Hand),
					new CoverNode(2,new PointF[4]
					{ptfPoints[2],ptfPoints[3],ptfPoints[4],ptfPoints[5]}, Cursors.Hand)
				};
			
			cover=new Cover(nodes);
		}

		public override void Move(int cx, int cy)
		{
			// Move shifts the apex and rebuilds the grab areas.
			ptfUpper=ptfUpper + new Size(cx,cy);
			DefineCover();
		}
		
		/// <summary>
		/// The grabbed node is ignored. The left button moves the whole tower by dx,dy, and any
		/// other button returns false without moving it.
		/// </summary>
		public override bool MoveNode(int iNode, int dx, int dy,
			Point ptMouse, MouseButtons catcher)
		{
			bool bDone=false;
			if (catcher==MouseButtons.Left) {
				Move(dx,dy);
				bDone=true;
			}
			return bDone;
		}
	}
}
