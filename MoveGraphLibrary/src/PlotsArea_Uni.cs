/*
 * Models a rectangular plotting area on a form: two linear scales along its edges, an optional
 * background, frame and dotted grids, text comments tied to the rectangle, and functions drawn
 * with a cycling list of pens. The four corner points are the geometry every other part follows.
 * Whenever they change, through a body move, a border drag, the Width or Height setters, or the
 * resizing helper calling back CornersRelocated, InformRelatedElements pushes the new rectangle to
 * the comments, both scales and that helper. A Mover handles mouse interaction through the cover
 * nodes built in DefineCover together with Press and MoveNode. The whole object can be saved to
 * and restored from either the registry or a binary stream, and both loaders accept only data
 * stamped with version 823.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary
{
/// <summary>
/// A plot area that owns its scales, comments, pens and resizing helper, and forwards its ID,
/// visibility and movability to them.
/// </summary>
public class PlotsArea_Uni: GraphicalObject
{
    /// <summary>
    /// Smallest width and height in pixels. The main constructor, the Width and Height setters and
    /// the border-drag limits set up in Press all enforce it.
    /// </summary>
    private static int m_minsize = 16;

    /// <summary>
    /// Cover node indices. The four border nodes must stay consecutive because DefineCover loops
    /// from Node_Border_Left to Node_Border_Bottom and hands Node_Border_Left to
    /// Nodes_RectangleSides as the first slot. Node_Body must be the largest, because it sizes the
    /// node array as Node_Body + 1.
    /// </summary>
    public static int Node_Border_Left = 4;
    public static int Node_Border_Right = 5;
    public static int Node_Border_Top = 6;
    public static int Node_Border_Bottom = 7;
    public static int Node_Body = 8;

	private Form m_form;
	private Mover m_supervisor;

	/// <summary>
	/// Written first by IntoRegistry and IntoFile. FromRegistry and FromFile return null for any
	/// value other than 823.
	/// </summary>
	private int m_version = 823;

    /// <summary>
    /// Order is top-left, top-right, bottom-right, bottom-left. Left/Top are read from corner 0,
    /// Right from 1 and Bottom from 3, and PlottingArea is built from corners 0 and 2, so each edit
    /// must move two corners together to keep the rectangle axis-aligned.
    /// </summary>
    private PointF[] ptsCorner; // 4 corners of plot area

	/// <summary>
	/// Resizing helper that reports corner changes through CornersRelocated. Draw uses its Corners
	/// for the frame, so it has to be kept in step with ptsCorner.
	/// </summary>
	private RectCorners_Uni m_rectcorners;
	private AccessType m_accessType;
	/// <summary>
	/// Stays empty when no limit is given. Draw only clips to it when it is not empty.
	/// </summary>
	private RectangleF m_rcLimit = RectangleF.Empty;


	private Scale_Linear_Uni m_scaleHor, m_scaleVer;
	/// <summary>
	/// When true, the background follows the form's back colour. BackColor and
	/// UpdateBackAsAroundFlag recompute it by comparing colours.
	/// </summary>
	private bool m_bBackAsAround;
	private SolidBrush m_brushBack;
	private bool m_bShow_Frame;
	private bool m_bShow_HorGrid, m_bShow_VerGrid;
	private Pen m_penFrame, m_penHorGrid, m_penVerGrid;

	/// <summary>
	/// Passed to every curve and polyline drawing call to choose which segments are drawn relative
	/// to the area.
	/// </summary>
	private SegmentLocation m_segmentsToShow;
	/// <summary>
	/// Function i is drawn with pen i % m_pens.Count. The Pens setter and RemovePen keep the list
	/// at m_minPens or more entries.
	/// </summary>
	private List<Pen> m_pens = new List<Pen>();
	private const int m_minPens = 8;
	/// <summary>
	/// Functions drawn inside the area. Only their IDs are saved; the loaders match them against a
	/// list supplied by the caller.
	/// </summary>
	private List<Function_Origin> m_funcs =
	    new List<Function_Origin>(); 
	//optional association functions for PlotsAreaUni
	private List<Comment_toRectangle_Uni>
	    m_comments = new List<Comment_toRectangle_Uni>();

	
	/// <summary>
	/// Prefix of every registry value name this class and its parts write. The caller's strAdd
	/// suffix keeps several areas apart.
	/// </summary>
	private const string namePlot = "PlotsArea_Uni_";
	
	/// <summary>
	/// The single open tuning dialog, if any. Modify opens a new one only while this is null, and
	/// CloseTuningForms clears it.
	/// </summary>
	private Form_Tuning_PlotsArea_Uni formTuning;
	private Immutable m_immutableParams;

	/// <summary>
	/// ptEndIn and ptEndOut are the ends of the segment a dragged border is snapped to, set by
	/// Press. ptPressed is where a body press happened; the cursor is sent back there when the area
	/// is not movable.
	/// </summary>
	private PointF ptEndIn, ptEndOut, ptPressed; //for restraining of moving


    //--------------
    // Constructors
    //--------------

    public PlotsArea_Uni(
        Form frm, Mover mvr, RectangleF rc,
		Side sideHsc, double fL, double fR, double stepVerGrid, 
		Side sideVsc, double fT, double fB, double stepHorGrid,
		RectangleF rc_limit)
    {
        // Main constructor. It builds the corners with both sides at least m_minsize, sets the
        // default look, converts rc_limit into the access type and limit rectangle, creates both
        // scales on the requested sides and attaches the resizing helper.
        m_form = frm;
        m_supervisor = mvr;

        // Example: a 10 x 40 rectangle becomes 16 x 40 here.
        float width = Math.Max(m_minsize, rc.Width);
        float height = Math.Max(m_minsize, rc.Height);
        ptsCorner = new PointF[] {
			new PointF(rc.X, rc.Y),
			new PointF(rc.X + width, rc.Y),
			new PointF(rc.X + width, rc.Y + height),
			new PointF(rc.X, rc.Y + height)
			};
		// rc is a struct copy, so it is widened here so that the scales and the corner helper get
		// the same enlarged rectangle as ptsCorner.
		rc.Width = width; rc.Height = height;

		// Must run after m_form is assigned, because it reads the form's back colour.
		GeneralParameters();
		
		m_accessType = Auxi_Geometry.LimitationByRectangle(
			rc_limit, out m_rcLimit);

		//scales
        double fL2 = 0, fT2 = 1;
        TextBasis basText = TextBasis.S;

        // Only N keeps the horizontal scale at the top, with coefficient 0 and angle PI/2. Any
        // other side is rewritten as S, with coefficient 1, angle -PI/2 and text based on N.
        if (sideHsc == Side.N)
        {
            fL2 = 0;
            basText = TextBasis.S;
			fT2 = Math.PI / 2;
        }
        else
        {
            fL2 = 1;
			sideHsc = Side.S;
            basText = TextBasis.N;
            fT2 = -Math.PI / 2;
        }
        m_scaleHor = new Scale_Linear_Uni(
			frm, mvr, rc, LineDir.Hor, fL2, fL, fR, stepVerGrid, fT2, 0, 
			basText, 0, m_rcLimit);
			
        // Only E puts the vertical scale on the right, with coefficient 1 and angle 0. Every other
        // side becomes W, with coefficient 0 and angle PI.
        if (sideVsc == Side.E)
        {
            fL2 = 1; fT2 = 0;
            basText = TextBasis.W;
        }
        else
        {
            fL2 = 0;
			sideVsc = Side.W;
            basText = TextBasis.E;
            fT2 = Math.PI;
        }
        m_scaleVer = new Scale_Linear_Uni(
			frm, mvr, rc, LineDir.Ver, fL2, fT, fB, stepHorGrid, fT2, 0, 
			basText, 0, m_rcLimit);

		// The ID setter below keeps these parent links current if the ID changes later.
		m_scaleHor.ParentID = m_scaleVer.ParentID = ID;	
			
		// The delegate lets the helper's corner drags resize this area through CornersRelocated.
		m_rectcorners = new RectCorners_Uni(frm, mvr, rc,
			new Delegate_Rect(CornersRelocated), m_rcLimit);
		m_rectcorners.ParentID = ID;
    }

    /// <summary>
    /// Default scales: horizontal on the south side from 0 to 100 with step 20, vertical on the
    /// west side from 10 at the top to -10 at the bottom with step 5.
    /// </summary>
    public PlotsArea_Uni(
        Form frm, Mover mvr, RectangleF rc, RectangleF rc_limit)
    : this(frm, mvr, rc, Side.S, 0, 100, 20, 
			Side.W, 10, -10, 5, rc_limit)
    { }

    public PlotsArea_Uni(Form frm, Mover mvr, 
		Scale_Linear_Uni horScale, Scale_Linear_Uni verScale,
        RectangleF rc_limit)
    {
		// Fields are set up only when the scales have the right directions and share one related
		// rectangle. That rectangle becomes the plot rectangle as it is, with no minimum size
		// applied.
		if ((horScale.LineDirection == LineDir.Hor) 
			&& (verScale.LineDirection == LineDir.Ver)
			&& (horScale.RelatedRect == verScale.RelatedRect))
		{
			m_form = frm;
			m_supervisor = mvr;
			
			m_accessType = Auxi_Geometry.LimitationByRectangle(
				rc_limit, out m_rcLimit);

			RectangleF rc = horScale.RelatedRect; //== verScale.RelatedRect
			float width = rc.Width;
			float height = rc.Height;
			
			ptsCorner = new PointF[] {
				new PointF(rc.X, rc.Y),
				new PointF(rc.X + width, rc.Y),
				new PointF(rc.X + width, rc.Y + height),
				new PointF(rc.X, rc.Y + height)
				};

			GeneralParameters();
	
			// The given scale objects are used as they are, not copied. Their limit area is
			// replaced with this area's limit.
			m_scaleHor = horScale;
			m_scaleHor.AreaOfLimit = m_rcLimit;
			m_scaleVer = verScale;
			m_scaleVer.AreaOfLimit = m_rcLimit;
			
			m_scaleHor.ParentID = m_scaleVer.ParentID = ID;	
				
			m_rectcorners = new RectCorners_Uni(frm, mvr, rc,
				new Delegate_Rect(CornersRelocated), m_rcLimit);
			m_rectcorners.ParentID = ID;
		}
	}
	
    public PlotsArea_Uni(
        Form frm, Mover mvr, RectangleF rc,
		Side sideHsc, double fL, double fR, double fStepHor, 
		Side sideVsc, double fT, double fB, double fStepVer)
	: this(frm, mvr, rc, sideHsc, fL, fR, fStepHor,
		sideVsc, fT, fB, fStepVer, RectangleF.Empty)
	{ }
	
    public PlotsArea_Uni(Form frm, Mover mvr, RectangleF rc)
	: this(frm, mvr, rc, RectangleF.Empty)
	{ }
	
    public PlotsArea_Uni(Form frm, Mover mvr, 
		Scale_Linear_Uni horScale, Scale_Linear_Uni verScale)
	: this(frm, mvr, horScale, verScale, RectangleF.Empty)
	{ }
	
	
    /// <summary>
    /// Always false, and sealed so derived classes cannot turn the cover display on.
    /// </summary>
    public sealed override bool ShowCover
    {
        get 
        {
			return false;
        }
    }
	
	
    public AccessType AccessType
    { 
        get { return m_accessType; }
    }

    /// <summary>
    /// Setting a limit recomputes the access type, rebuilds the cover and passes the new limit to
    /// both scales, the resizing helper and every comment.
    /// </summary>
    public RectangleF AreaOfLimit
    { 
        get { return m_rcLimit; }
        set
        {
			m_accessType = Auxi_Geometry.LimitationByRectangle(
                value, out m_rcLimit);

			DefineCover();
			
			m_scaleHor.AreaOfLimit = m_rcLimit;
			m_scaleVer.AreaOfLimit = m_rcLimit;
			m_rectcorners.AreaOfLimit = m_rcLimit;
			foreach (Comment_toRectangle_Uni cmntOne in m_comments)
			{
			    cmntOne.AreaOfLimit = m_rcLimit;
			}
		}
    }

    public Form ParentForm
    {
        get { return m_form; }
        set { m_form = value; }
    }

    public Mover Supervisor
    {
        get { return m_supervisor; }
    }

    /// <summary>
    /// Shared default setup for the constructors. The grid colour lies 0.6 of the way from the
    /// form's back colour toward its dark shade. Pens are added, not replaced, so this runs once
    /// per object.
    /// </summary>
    private void GeneralParameters()
    {
        Color clrBack = m_form.BackColor;
        m_bBackAsAround = true;
        m_brushBack = new SolidBrush(clrBack);
        m_bShow_Frame = m_bShow_HorGrid = m_bShow_VerGrid = true;
        m_penFrame = new Pen(Color.Black);
        m_penFrame.DashStyle = DashStyle.Solid;
        Color clrGrid = Auxi_Colours.IntermediateColor(0.6, 
            clrBack, ControlPaint.Dark(clrBack));

        m_penHorGrid = new Pen(clrGrid);
        m_penVerGrid = new Pen(clrGrid);
        m_penHorGrid.DashStyle = m_penVerGrid.DashStyle = DashStyle.Dot;

        // Replaces the field-initialised list, so any comment added before this call would be
        // lost.
        m_comments = new List<Comment_toRectangle_Uni>();

        m_segmentsToShow = SegmentLocation.Partly_Inside;
		
		Color[] clrs = Auxi_Colours.PlotLineColors;
		// Cycles through PlotLineColors. If that array had fewer than 8 colours, some pens would
		// share a colour.
		for (int i = 0; i < m_minPens; i++)
			m_pens.Add(new Pen(clrs[i % clrs.Length]));
	}

    /// <summary>
    /// Callback from RectCorners_Uni. It rebuilds all four corners from the reported rectangle,
    /// then rebuilds the cover and informs the other parts.
    /// </summary>
    private void CornersRelocated(RectangleF rc)
    {
        ptsCorner[0].X = ptsCorner[3].X = rc.Left;
        ptsCorner[1].X = ptsCorner[2].X = rc.Right;
        ptsCorner[0].Y = ptsCorner[1].Y = rc.Top;
        ptsCorner[2].Y = ptsCorner[3].Y = rc.Bottom;

        DefineCover();
        InformRelatedElements();
    }

    public static int MinimumPens
    {
        get { return PlotsArea_Uni.m_minPens; }
    }
	
    public RectCorners_Uni RectCorners
    {
        get { return m_rectcorners; }
    }
	
	
    /// <summary>
    /// Hides the base ID so that a new value also reaches the resizing helper, both scales and all
    /// comments. An assignment made through a base-class reference uses the base property and skips
    /// this forwarding.
    /// </summary>
    public new long ID
    {
        get { return base.ID; }
        set
        {
            base.ID = value;
            m_rectcorners.ParentID = value;
			m_scaleHor.ParentID = value;
			m_scaleVer.ParentID = value;
			foreach (Comment_toRectangle_Uni cmnt in Comments)
			{
				cmnt.ParentID = value;
			}
        }
    }

    /// <summary>
    /// Hiding the area closes its tuning forms. The scales and comments get the flag as
    /// VisibleAsMember, so their own Visible settings are kept.
    /// </summary>
    public new bool Visible
    {
        get { return base.Visible; }
        set
        {
            base.Visible = value;
			if (!value) CloseTuningForms();
			
			m_scaleHor.VisibleAsMember = value;
			m_scaleVer.VisibleAsMember = value;
			foreach (Comment_toRectangle_Uni cmnt in m_comments)
			{
				cmnt.VisibleAsMember = value;
			}
        }
    }
    /// <summary>
    /// Parts are shown only when the area is both visible and visible as member.
    /// </summary>
    public new bool VisibleAsMember
    {
        get { return base.VisibleAsMember; }
        set
        {
            base.VisibleAsMember = value;
			bool bVis = (base.Visible && base.VisibleAsMember);
			m_scaleHor.VisibleAsMember = bVis;
			m_scaleVer.VisibleAsMember = bVis;
			foreach (Comment_toRectangle_Uni cmnt in m_comments)
			{
				cmnt.VisibleAsMember = bVis;
			}
			if (!value) CloseTuningForms();
        }
    }
    /// <summary>
    /// Applies the flag to the comments, to the helper's resizability and to both scales before the
    /// area itself. The loaders call this and then restore the scales' saved flags.
    /// </summary>
    public new bool Movable
    {
        get { return base.Movable; }
        set 
        { 
			for (int i = 0; i < m_comments.Count; i++)
			    m_comments[i].Movable = value;
			m_rectcorners.Resizable = value;
			m_scaleHor.Movable = value; m_scaleVer.Movable = value;
            base.Movable = value; 
        }
    }

    public Color ColorAround
    {
        get { return m_form.BackColor; }
    }
    /// <summary>
    /// Turning the flag on copies the form's current back colour into the brush. Turning it off
    /// leaves the colour as it is.
    /// </summary>
    public bool BackAsAround
    {
        get { return m_bBackAsAround; } 
        set 
        { 
            m_bBackAsAround = value;
            if (m_bBackAsAround) m_brushBack.Color = ColorAround;
        }
    }
    private void UpdateBackAsAroundFlag()
    {
        m_bBackAsAround = Auxi_Colours.EqualColors(
            m_brushBack.Color, ColorAround);
    }
    /// <summary>
    /// Setting a colour equal to the form's back colour turns BackAsAround on again; any other
    /// colour turns it off.
    /// </summary>
    public Color BackColor
    {
        get { return m_brushBack.Color; } 
        set { m_brushBack.Color = value; UpdateBackAsAroundFlag(); }
    }

    public Scale_Linear_Uni HorScale
    {
        get { return m_scaleHor; } 
    }
    public Scale_Linear_Uni VerScale
    {
        get { return m_scaleVer; } 
    }
	
	public double ValueLeft { get { return m_scaleHor.ValueLT; } }
	public double ValueRight { get { return m_scaleHor.ValueRB; } }
	public double ValueTop { get { return m_scaleVer.ValueLT; } }
	public double ValueBottom { get { return m_scaleVer.ValueRB; } }

	/// <summary>
	/// Grid lines in one direction come from the ticks of the other scale, as Draw shows. So a
	/// horizontal grid is set through the vertical scale, and a vertical grid through the
	/// horizontal one.
	/// </summary>
	public void SetGrid(LineDir linedir, double fLT, double fRB, double step)
	{ 
		(linedir == LineDir.Hor ? m_scaleVer : m_scaleHor).
			SetPhysTrio(fLT, fRB, step);
	}
    /// <summary>
    /// The scale's tuning form is closed before flipping, and the cover is rebuilt afterwards.
    /// </summary>
    public void FlipHorScale()
    {
        m_scaleHor.CloseTuningForm();
		m_scaleHor.Flip();
		DefineCover();
    }
    public void FlipVerScale()
    {
        m_scaleVer.CloseTuningForm();
		m_scaleVer.Flip();
		DefineCover();
    }

	public bool ScalesVisibility 
	{ set { m_scaleHor.Visible = m_scaleVer.Visible = value; } }
	
	public bool Exist_VisibleScales
	{ get { return (m_scaleHor.Visible || m_scaleVer.Visible); } }
	/// <summary>
	/// True when at least one scale is hidden, so it can be true together with Exist_VisibleScales.
	/// </summary>
	public bool Exist_HiddenScales
	{ get { return (!m_scaleHor.Visible || !m_scaleVer.Visible); } }


    public RectangleF PlottingArea
    {
        get
        { 
			return RectangleF.FromLTRB(ptsCorner[0].X, ptsCorner[0].Y,
						ptsCorner[2].X, ptsCorner[2].Y);
		}
    }
    /// <summary>
    /// The offset is cut to whole pixels before moving. Example: moving from X 10.7 to 20.2 gives
    /// an offset of 9, so the area ends at 19.7.
    /// </summary>
    public PointF Location
    {
        set 
		{
			Move((int)(value.X - ptsCorner[0].X), (int)(value.Y - ptsCorner[0].Y));
		}
        get { return ptsCorner[0]; } 
    }
    public float Left
    {
        get { return ptsCorner[0].X; }
    }
    public float Right
    {
        get { return ptsCorner[1].X; }
    }
    public float Top
    {
        get { return ptsCorner[0].Y; }
    }
    public float Bottom
    {
        get { return ptsCorner[3].Y; }
    }
    /// <summary>
    /// The left edge stays fixed and the right corners move. Example: setting 5 gives a width of
    /// 16.
    /// </summary>
    public float Width
    {
        get
        { return ptsCorner[1].X - ptsCorner[0].X; }
        set 
		{
			float width = Math.Max(m_minsize, value);
			ptsCorner[1].X = ptsCorner[2].X = ptsCorner[0].X + width;
		    DefineCover();
		    InformRelatedElements();
		}
    }
    /// <summary>
    /// The top edge stays fixed and the bottom corners move, with the same minimum as Width.
    /// </summary>
    public float Height
    {
        get
        { return ptsCorner[3].Y - ptsCorner[0].Y; }
        set 
		{
			float height = Math.Max(m_minsize, value);
			ptsCorner[2].Y = ptsCorner[3].Y = ptsCorner[0].Y + height;
		    DefineCover();
		    InformRelatedElements();
		}
    }
	
	
    /// <summary>
    /// The area joined with the frames of whichever scales are visible.
    /// </summary>
    public RectangleF Frame
    {
        get 
		{
			RectangleF rc = this.PlottingArea;
			if (m_scaleHor.Visible)
				rc = RectangleF.Union(rc, m_scaleHor.Frame);
			if (m_scaleVer.Visible)
				rc = RectangleF.Union(rc, m_scaleVer.Frame);
			return rc;
		}
    }
    /// <summary>
    /// Extends Frame with the RectAround of every visible comment and visible scale.
    /// </summary>
    public RectangleF RectAround
    {
        get 
        { 
			RectangleF rc = Frame;

			foreach (Comment_toRectangle_Uni cmnt in m_comments)
            { 
				if (cmnt.Visible)
	                rc = RectangleF.Union(rc, cmnt.RectAround); 
            }

			if (m_scaleHor.Visible)
				rc = RectangleF.Union(rc, m_scaleHor.RectAround);
			if (m_scaleVer.Visible)
				rc = RectangleF.Union(rc, m_scaleVer.RectAround);
			return rc;
        }
    }

    public Immutable ImmutableParams 
    { 
        get { return m_immutableParams;}
        set { m_immutableParams=value; }
    }

	//---------------
	// Copying area
	//---------------
	public PlotsArea_Uni Copy(Form frm, Mover mvr)
	{
		// General
		Scale_Linear_Uni horScale = m_scaleHor.Copy(frm, mvr);
		Scale_Linear_Uni verScale = m_scaleVer.Copy(frm, mvr);
	    // The copy gets its rectangle from the copied scales' RelatedRect. Comments are copied
	    // before the view, because CopyView copies comment looks by index.
	    PlotsArea_Uni pl = new PlotsArea_Uni(frm, mvr,
           horScale, verScale, AreaOfLimit);

		// Comments
		pl.CopyComments(this);

		// View
		pl.CopyView(this);

		pl.DefineCover();
		
		pl.Visible = this.Visible;
		
		return pl;
	}

    public void CopyView(PlotsArea_Uni src)
	{
		// Does nothing when both objects share an ID, which includes copying from itself.
		if (this.ID != src.ID)
		{
			// Colors
			BackColor = src.BackColor;
			ShowFrame = src.ShowFrame;
			FrameColor = src.FrameColor;
			FrameStyle = src.FrameStyle;
			ShowHorGrid = src.ShowHorGrid;
			HorGridColor = src.HorGridColor;
			HorGridStyle = src.HorGridStyle;
			ShowVerGrid = src.ShowVerGrid;
			VerGridColor = src.VerGridColor;
			VerGridStyle = src.VerGridStyle;

			// Pushes the current rectangle to the parts before their looks are copied.
			InformRelatedElements();
			
			CopyCommentsView(src);
			
			m_scaleHor.CopyView(src.HorScale);
			m_scaleVer.CopyView(src.VerScale);
			
			// Pens
			m_pens.Clear();
			for(int i=0; i<src.Pens.Count; i++)
    			this.m_pens.Add(new Pen(src.Pens[i].Color, src.Pens[i].Width));
			DefineCover();
		}
	}
	

	//-------------------------
	// Modifying of parameters
	//-------------------------
    public void Modify(EventHandler onChanged, Point ptScreen)
    { 
		// Opens a tuning dialog only if none is open. The background flag is refreshed first so
		// the dialog starts from the current state, and onChanged, if given, is subscribed to the
		// dialog's Changed event.
		if (TuningForm == null)
		{
			UpdateBackAsAroundFlag();
			
			Form_Tuning_PlotsArea_Uni dlg = new Form_Tuning_PlotsArea_Uni(ptScreen);
			dlg.Owner = ParentForm;
			dlg.InitParams(this);
			TuningForm = dlg;
			if (onChanged != null)
			    dlg.Changed += new EventHandler(onChanged);
			dlg.Show();
		}
    }
	
	/// <summary>
	/// Closes this area's dialog and both scales' dialogs. Comments' forms are not touched here.
	/// </summary>
	public void CloseTuningForms()
	{ 
		if (formTuning != null) { formTuning.Close(); formTuning = null; }
		
		m_scaleHor.CloseTuningForm(); m_scaleVer.CloseTuningForm();
	}
	
    public bool ShowFrame
    {
        get { return m_bShow_Frame; }
        set { m_bShow_Frame = value; }
    }
    public Color FrameColor
    {
        get { return m_penFrame.Color; }
        set { m_penFrame.Color = value; }
    }
    public DashStyle FrameStyle
    {
        get { return m_penFrame.DashStyle; }
        set { m_penFrame.DashStyle = value; }
    }

    public bool ShowHorGrid
    {
        get { return m_bShow_HorGrid; }
        set { m_bShow_HorGrid = value; }
    }
    public Color HorGridColor
    {
        get { return m_penHorGrid.Color; }
        set { m_penHorGrid.Color = value; }
    }
    public DashStyle HorGridStyle
    {
        get { return m_penHorGrid.DashStyle; }
        set { m_penHorGrid.DashStyle = value; }
    }

    public bool ShowVerGrid
    {
        get { return m_bShow_VerGrid; }
        set { m_bShow_VerGrid = value; }
    }
    public Color VerGridColor
    {
        get { return m_penVerGrid.Color; }
        set { m_penVerGrid.Color = value; }
    }
    public DashStyle VerGridStyle
    {
        get { return m_penVerGrid.DashStyle; }
        set { m_penVerGrid.DashStyle = value; }
    }

	/// <summary>
	/// Rebuilds the comment list from the source, with each copy placed relative to this area's
	/// PlottingArea and given this area's limit. AddComment also sets the parent ID.
	/// </summary>
	public void CopyComments(PlotsArea_Uni src) 
	{
	    m_comments.Clear();
		foreach(Comment_toRectangle_Uni cmntSrcOne in src.Comments)
		{
		    Comment_toRectangle_Uni cmntNewOne = Comment_toRectangle_Uni.Copy(
		        m_form, m_supervisor, PlottingArea, cmntSrcOne);
			cmntNewOne.AreaOfLimit = AreaOfLimit;
			AddComment(cmntNewOne);	    
		}

		DefineCover();
	}
	
	/// <summary>
	/// Pairs comments by index up to the shorter list. Example: 3 own comments and 5 source
	/// comments means only the first 3 are restyled.
	/// </summary>
	public void CopyCommentsView(PlotsArea_Uni src) 
	{
		int i = 0;
	    for(; (i < m_comments.Count) && (i < src.Comments.Count); i++)
		{
		    m_comments[i].CopyView(src.Comments[i]);
		}

		DefineCover();
	}

	
	public ValuesOnBorders ValuesOnBorders
	{ 
		get 
		{ 
			return new ValuesOnBorders(m_scaleHor.ValueLT, m_scaleHor.ValueRB,
				m_scaleVer.ValueLT, m_scaleVer.ValueRB);
		} 
	} 
	
	/// <summary>
	/// Turns a horizontal scale value into an X coordinate, using the area's left and right edges
	/// and the scale's end values. CoorToArg is the inverse.
	/// </summary>
	public float ArgToCoor(double arg)
	{ 
		RectangleF rc = this.PlottingArea;
		return (float)Auxi_Geometry.ValToCoor_Linear(
			rc.Left, rc.Right, 
			m_scaleHor.ValueLT, m_scaleHor.ValueRB, arg);
	}

	public double CoorToArg(float cx)
	{ 
		RectangleF rc = this.PlottingArea;
		return Auxi_Geometry.CoorToVal_Linear(
			rc.Left, rc.Right, 
			m_scaleHor.ValueLT, m_scaleHor.ValueRB, cx);
	}

	/// <summary>
	/// Turns a vertical scale value into a Y coordinate. ValueLT belongs to the top edge and
	/// ValueRB to the bottom, so a larger value is not always higher.
	/// </summary>
	public float ValToCoor(double val)
	{ 
		RectangleF rc = this.PlottingArea;
		return (float)Auxi_Geometry.ValToCoor_Linear(
			rc.Top, rc.Bottom, 
			m_scaleVer.ValueLT, m_scaleVer.ValueRB, val);
	}
	
	public double CoorToVal(float cy)
	{ 
		RectangleF rc = this.PlottingArea;
		return (double)Auxi_Geometry.CoorToVal_Linear(
			rc.Top, rc.Bottom, 
			m_scaleVer.ValueLT, m_scaleVer.ValueRB, cy);
	}

	public PointF PhysToPoint(double arg, double val)
	{
	    return new PointF(ArgToCoor(arg), ValToCoor(val));
	}

	public void PointToPhys(PointF pt, out double arg, out double val)
	{
	    arg = CoorToArg(pt.X);
		val = CoorToVal(pt.Y);
	}


    public SegmentLocation SegmentsToShow
    {
        get { return m_segmentsToShow; }
        set { m_segmentsToShow = value; }
    }

    /// <summary>
    /// The list is stored, not copied. Null or a list shorter than m_minPens is ignored without any
    /// error.
    /// </summary>
    public List<Pen> Pens
    {
        get { return m_pens; }
        set { if ((value != null) && (value.Count >= m_minPens)) m_pens = value; }
    }

	public List<Function_Origin> FunctionsAssociated { get { return m_funcs; } }
	
	public void AddFunction(Function_Origin func)
	{ m_funcs.Add(func); }

    public void AddPen(Color clr, float width)
    {
        m_pens.Add(new Pen(clr, width));
    }
    public void AddPen(Color clr)
    {
        m_pens.Add(new Pen(clr, 1));
    }
    public void InsertPen(int iPos, Color clr, float width)
    {
        // The index is clamped into range. Example: with 8 pens, -3 inserts at 0 and 99 appends at
        // 8.
        iPos = Math.Min(Math.Max(0, iPos), m_pens.Count);
        m_pens.Insert(iPos, new Pen(clr, width)); 
    }
    public void InsertPen(int iPos, Color clr)
    {
        this.InsertPen(iPos, clr, 1);
    }
    /// <summary>
    /// If removal drops the count below m_minPens, a pen in the last PlotLineColors colour is
    /// appended, so the count never falls below the minimum through this method.
    /// </summary>
    public bool RemovePen(int iPen)
    {
        if ((iPen >= 0) && (iPen < m_pens.Count))
        { 
            m_pens.RemoveAt(iPen); 
			if (m_pens.Count < m_minPens) 
			{
				Color[] clrs = Auxi_Colours.PlotLineColors;
				this.AddPen(clrs[clrs.Length - 1]);
			}
            return true; 
        } else return false;
    }
    /// <summary>
    /// Changes the existing Pen object in place rather than replacing it.
    /// </summary>
    public bool ChangePen(int iPos, Color clr, float width)
    {
        if ((iPos >= 0) && (iPos < m_pens.Count))
        { 
            m_pens[iPos].Color = clr; m_pens[iPos].Width = width; 
            return true;
        } else return false;
    }
    public bool ChangePen(int iPos, Color clr)
    {
        if ((iPos >= 0) && (iPos < m_pens.Count))
        { 
            m_pens[iPos].Color = clr; 
            return true;
        } else return false;
    }
    /// <summary>
    /// Removes and then reinserts. Example: with 8 pens, moving 0 to 7 puts the former first pen
    /// last and shifts the others down by one.
    /// </summary>
    public bool MovePen(int iFrom, int iTo)
    {
        if ((iFrom >= 0) && (iFrom < m_pens.Count) &&
            (iTo >= 0) && (iTo < m_pens.Count) && (iFrom != iTo))
        { 
            Pen pn = m_pens[iFrom];
            m_pens.RemoveAt(iFrom);
            m_pens.Insert(iTo, pn);
            return true; 
        } else return false;
    }


    public List<Comment_toRectangle_Uni> Comments
    {
		get { return m_comments; }
    }
	
	public bool CommentsVisibility
	{ set { foreach (Comment_toRectangle_Uni cmnt in m_comments) { cmnt.Visible = value; } } }

	/// <summary>
	/// A comment counts as visible only when both its Visible and VisibleAsMember are true.
	/// </summary>
	public bool Exist_VisibleComments
	{ 
		get 
		{ 
			foreach (Comment_toRectangle_Uni cmnt in m_comments)
			    if (cmnt.Visible && cmnt.VisibleAsMember) return true;
			return false;
		}
	}
	public bool Exist_HiddenComments
	{
		get 
		{ 
			foreach (Comment_toRectangle_Uni cmnt in m_comments)
			    if (!cmnt.Visible || !cmnt.VisibleAsMember) return true;
			return false;
		}
	}

    public bool RemoveComment(int iCmnt)
    {
        if ((iCmnt >= 0) && (iCmnt < m_comments.Count))
        { 
            m_comments.RemoveAt(iCmnt); 
            return true; 
        } else return false;
    }
    public void RemoveAllComments()
    {
		// Walks from the end so each removal leaves the remaining indices valid.
		for (int i = m_comments.Count - 1; i >= 0; i--)
		    RemoveComment(i);
    }
    public bool HideComment(int iCmnt)
    {
        if ((iCmnt >= 0) && (iCmnt < m_comments.Count))
        { 
            m_comments[iCmnt].Visible = false;
            return true; 
        } else return false;
    }
	
    public void HideAllComments()
	{
	    for (int i = m_comments.Count - 1; i >= 0; i--)
		    HideComment(i);
	}
 
 	/// <summary>
 	/// Searches from the end and returns the index of the last comment with that ID, or -1 when
 	/// none matches, because the loop then runs down to -1.
 	/// </summary>
 	public int CommentOrderByID(long idComment)
	{ 
		int iC = m_comments.Count - 1;
		for (; iC >= 0; iC--)
	    {
		    if (m_comments[iC].ID == idComment) break;
		}
		return iC;
	}
	  
    /// <summary>
    /// Ties the comment to this area's rectangle, ID and limit before storing it.
    /// </summary>
    public void AddComment(Comment_toRectangle_Uni cmnt)
    {
        cmnt.ParentRect = PlottingArea;
		cmnt.ParentID = ID; cmnt.AreaOfLimit = AreaOfLimit;
        m_comments.Add(cmnt);
    }
    public void AddComment(double xcoef, double ycoef, 
        string txt, Font fnt, double ang_Deg, Color clr)
    {
        Comment_toRectangle_Uni cmnt = new Comment_toRectangle_Uni(
            m_form, m_supervisor, PlottingArea, 
                xcoef, ycoef, txt, fnt, ang_Deg, clr, AreaOfLimit);
	    cmnt.ParentID = ID; 
        m_comments.Add(cmnt);
    }
    public void AddComment(double xcoef, double ycoef, string txt)
    {
        this.AddComment(xcoef, ycoef, txt, m_form.Font, 0, m_form.ForeColor);
    }

    /// <summary>
    /// The text is drawn once on a form Graphics only to obtain its outline points. The fifth point
    /// is then turned into coefficients relative to PlottingArea.
    /// </summary>
    public void AddComment(PointF pt, TextBasis basis_txt, 
        string txt, Font fnt, double ang_Deg, Color clr)
    {
        PointF[] ptsText;
        Graphics grfx = m_form.CreateGraphics();
            Auxi_Drawing.Text(grfx, txt, fnt, 
                Auxi_Convert.DegreeToRadian(ang_Deg), clr, 
                pt, basis_txt, out ptsText);
        grfx.Dispose();
        double fxCenter, fyCenter;
        Auxi_Geometry.CoefficientsByLocation(
            PlottingArea, ptsText[4], out fxCenter, out fyCenter);
        AddComment(fxCenter, fyCenter, txt, fnt, ang_Deg, clr);
    }
    public void AddComment(PointF pt, TextBasis basis_txt, string txt)
    {
        this.AddComment(pt, basis_txt, txt, m_form.Font, 0, m_form.ForeColor);
    }

    /// <summary>
    /// A null comment is ignored and the index is clamped, as in InsertPen.
    /// </summary>
    public void InsertComment(int iPos, Comment_toRectangle_Uni cmnt)
    {
		if (cmnt != null)
		{
			iPos = Math.Min(Math.Max(0, iPos), m_comments.Count);
		    cmnt.ParentRect = PlottingArea;
			cmnt.ParentID = ID; cmnt.AreaOfLimit = AreaOfLimit;
			m_comments.Insert(iPos, cmnt); 
		}
    }
    public void InsertComment(int iPos, PointF pt, TextBasis basis_txt, 
        string txt, Font fnt, double ang_Deg, Color clr)
    {
        Graphics grfx = m_form.CreateGraphics();
        PointF[] ptsText;
        Auxi_Drawing.Text(grfx, txt, fnt, 
            Auxi_Convert.DegreeToRadian(ang_Deg), clr, 
            pt, basis_txt, out ptsText);
        grfx.Dispose();

        double fxCenter, fyCenter;
        Auxi_Geometry.CoefficientsByLocation(
            PlottingArea, ptsText[4], out fxCenter, out fyCenter);
        Comment_toRectangle_Uni cmnt = new Comment_toRectangle_Uni(m_form, m_supervisor, PlottingArea, 
            fxCenter, fyCenter, txt, fnt, ang_Deg, clr, AreaOfLimit);

        InsertComment(iPos, cmnt); 
    }
	
    public Form_Tuning_PlotsArea_Uni TuningForm
    {
        get { return formTuning; } 
		set { formTuning = value; }
    }


    // Drawing
    public void Draw(Graphics grfx)
    {
        // Order: clip to the limit, fill the background (skipped when fully transparent), draw the
        // grids and the frame, drop the clip to draw comments and scales, then clip again for the
        // functions.
        if (Visible && VisibleAsMember)
        {
			if (AreaOfLimit != RectangleF.Empty)
		        grfx.SetClip(AreaOfLimit);

            RectangleF rc = this.PlottingArea;
			if (BackColor.A != 0) grfx.FillRectangle(m_brushBack, rc);
			
            if (m_bShow_HorGrid)
			{ 
				PointF[] ptsTicks = m_scaleVer.TickPoints;
				for (int iTick = 0; iTick < ptsTicks.Length; iTick++)
					grfx.DrawLine(m_penHorGrid, 
						rc.Left, ptsTicks[iTick].Y, rc.Right, ptsTicks[iTick].Y);
            
			}
            if (m_bShow_VerGrid)
			{ 
				PointF[] ptsTicks = m_scaleHor.TickPoints;
				for (int iTick = 0; iTick < ptsTicks.Length; iTick++)
					grfx.DrawLine(m_penVerGrid, 
						ptsTicks[iTick].X, rc.Top, ptsTicks[iTick].X, rc.Bottom);
			}
            // The frame follows the resizing helper's corners, which InformRelatedElements keeps
            // equal to ptsCorner.
            if (m_bShow_Frame) grfx.DrawPolygon(m_penFrame, m_rectcorners.Corners);
			
			grfx.ResetClip(); 
			
            // Drawn from last to first, so comment 0 ends up on top of the others.
            for (int iCmnt = m_comments.Count - 1; iCmnt >= 0; iCmnt--)
            { m_comments[iCmnt].Draw(grfx); }
			m_scaleHor.Draw(grfx); m_scaleVer.Draw(grfx);
			if (AreaOfLimit != RectangleF.Empty)
		        grfx.SetClip(AreaOfLimit);

			DrawFunctions(grfx);
			
			grfx.ResetClip(); 
        }
    }
	
	public void DrawFunctions(Graphics grfx)
	{
	    for (int i = 0; i < m_funcs.Count; i++)
		    DrawFunction(grfx, i);
	}

    public void DrawFunction(Graphics grfx, int i)
    {
        if ((0 <= i) && (i < m_funcs.Count))
        {
            // Example: with 8 pens, function 9 uses pen 1.
            int iPen = i % m_pens.Count;
	        switch (m_funcs[i].FunctionType)
	        {
	            case FunctionType.Yx_method: { 
	                    Auxi_Drawing.XYcurve_each_X_point(
                            grfx, this.PlottingArea, this.m_pens[iPen],
		                    m_scaleHor.ValueLT, m_scaleHor.ValueRB,
                            m_scaleVer.ValueLT, m_scaleVer.ValueRB,
		                    m_funcs[i].CalcMethod_Y, this.SegmentsToShow); 
				    break; }
	            case FunctionType.Yx_method_with_params: { 
	                    Auxi_Drawing.XYcurve_each_X_point(
                            grfx, this.PlottingArea, this.m_pens[iPen],
		                    m_scaleHor.ValueLT, m_scaleHor.ValueRB,
                            m_scaleVer.ValueLT, m_scaleVer.ValueRB,
		                    m_funcs[i].CalcMethod_Yspec,
                            m_funcs[i].ParamsArray, this.SegmentsToShow); 
				    break; }
	            case FunctionType.Yx_interpreter: { 
	                    Auxi_Drawing.XYcurve_each_X_point(
                            grfx, this.PlottingArea, this.m_pens[iPen],
		                    m_scaleHor.ValueLT, m_scaleHor.ValueRB,
                            m_scaleVer.ValueLT, m_scaleVer.ValueRB,
		                    m_funcs[i].Polish_Y, this.SegmentsToShow); 
				    break; }
	            case FunctionType.XrYr_interpreters: { 
						// Parametric curve with a point count of floor((ParamTo - ParamFrom) /
						// ParamStep) + 1. Example: from 0 to 1 with step 0.25 gives 5 points at t
						// = 0, 0.25, 0.5, 0.75, 1, each evaluated by both the X and Y formulas.
						int iPoints = (int)((m_funcs[i].ParamTo - m_funcs[i].ParamFrom) 
							/ m_funcs[i].ParamStep) + 1;
						double t;
						double[] xs = new double[iPoints];
						double[] ys = new double[iPoints];

						for (int ii = 0; ii < iPoints; ii++)
						{
							t = m_funcs[i].ParamFrom + ii * m_funcs[i].ParamStep;
							FunctionInterpreter.Calculate(
								m_funcs[i].Polish_X, t, ref xs[ii]);
							FunctionInterpreter.Calculate(
								m_funcs[i].Polish_Y, t, ref ys[ii]);
						}
	                    Auxi_Drawing.XYcurve(grfx, this.PlottingArea, this.m_pens[iPen],
		                    m_scaleHor.ValueLT, m_scaleHor.ValueRB,
                            m_scaleVer.ValueLT, m_scaleVer.ValueRB,
		                    xs, ys, this.SegmentsToShow); 
				    break; }
	            // The stored X and Y arrays are joined as a polyline with ConnectPoints.
	            case FunctionType.XY_arrays: { 
	                    ConnectPoints(grfx, m_pens[iPen],
						    this.SegmentsToShow, 
		                    m_funcs[i].X_array, m_funcs[i].Y_array); 
				    break; }
	        }
        }
	}	

  	public void ConnectPoints(Graphics grfx, Pen pn, SegmentLocation segloc,
							double[] fxs, double[] fys)
	{ Auxi_Drawing.XYpolyline(grfx, this.PlottingArea, pn,
		    m_scaleHor.ValueLT, m_scaleHor.ValueRB,
            m_scaleVer.ValueLT, m_scaleVer.ValueRB,
		    fxs, fys, segloc); 
	}	

    /// <summary>
    /// Registers the area only when it is visible and iPos is between 0 and mvr.Count. Each later
    /// insert at iPos goes ahead of the earlier ones, so the resizing helper ends first, then the
    /// vertical and horizontal scales' entries, then the visible comments in index order, and the
    /// area itself after them.
    /// </summary>
    public void IntoMover(Mover mvr, int iPos)
    {
        if (this.Visible)
        {
			if ((iPos < 0) || (mvr.Count < iPos))
				return;		// non-correct position

            mvr.Insert(iPos, this); 

            for (int iCmnt = m_comments.Count - 1; iCmnt >= 0; iCmnt--)
			{ 
				if (m_comments[iCmnt].Visible)			
				    mvr.Insert(iPos, m_comments[iCmnt]); 
			}
			
			if (m_scaleHor.Visible)	m_scaleHor.IntoMover(mvr, iPos);
			if (m_scaleVer.Visible)	m_scaleVer.IntoMover(mvr, iPos);
			
			mvr.Insert(iPos, m_rectcorners);
        }
    }


	
	//---------
	// Minuses
	//---------
	
	void AdjustCursorPosition(PointF pt)
	{
		// MouseTraced is switched off while the cursor is moved by code and switched back on
		// afterwards.
		m_supervisor.MouseTraced = false;
		Cursor.Position = m_form.PointToScreen(Point.Round(pt));
		m_supervisor.MouseTraced = true;
	}

    /// <summary>
    /// Rebuilds the cover: limit nodes first, then border strips 3 pixels wide around the corners
    /// when movable, or plain border nodes when not. The body polygon is last. A non-movable area
    /// gets the NoMove2D cursor, and the helper's Movable follows the area's.
    /// </summary>
    public override void DefineCover()
    {
		//  Nodes for borders
		CoverNode[] arrNodes = new CoverNode[Node_Body + 1];
		// transparent around (contractable) region
		Auxi_Common.Nodes_Rectangle_TransparentAround(arrNodes, m_rcLimit);
        
		if (Movable)
		{
			Auxi_Common.Nodes_RectangleSides(
				arrNodes, Node_Border_Left, 
				Auxi_Geometry.RectangleAroundPoints(this.ptsCorner), 3/*allowance*/);
		}
		else
		{
			for (int i = Node_Border_Left; i <= Node_Border_Bottom; i++)
				arrNodes[i] = new CoverNode(i);
		}
	    arrNodes[Node_Body] = new CoverNode(Node_Body, ptsCorner);

        cover = new Cover(arrNodes);
		if (!Movable) 
			cover.SetCursor(NodeShape.Polygon, Cursors.NoMove2D);
		if (TransparentForMover) cover.SetBehaviour(Behaviour.Transparent);
		
		m_rectcorners.Movable = Movable;
    }
	
    /// <summary>
    /// A body press records the point. A border press snaps the cursor onto that border and sets a
    /// restraint segment from m_minsize inside the opposite edge to 4000 pixels beyond it. Example:
    /// for the left border with Right = 300, X may range from -3700 to 284.
    /// </summary>
    public void Press(Point ptMouse, MouseButtons catcher, int iNode)
	{
		if (catcher == MouseButtons.Left)
		{
			if (iNode == Node_Body) { ptPressed = ptMouse; }
			else //is one of borders
			{
			    PointF ptTemp;
				if (iNode == Node_Border_Left)
				{
                    ptTemp = Auxi_Geometry.Segment_NearestPoint(ptMouse, 
							ptsCorner[0], ptsCorner[3]);
					ptEndIn.X = Right - m_minsize; 
					ptEndOut.X = Right - 4000;
					ptEndIn.Y = ptEndOut.Y = ptTemp.Y;
				}
				else if (iNode == Node_Border_Right)
				{
                    ptTemp = Auxi_Geometry.Segment_NearestPoint(ptMouse, 
							ptsCorner[1], ptsCorner[2]);
					ptEndIn.X = Left + m_minsize; 
					ptEndOut.X = Left + 4000;
					ptEndIn.Y = ptEndOut.Y = ptTemp.Y;
				}
				else if (iNode == Node_Border_Top)
				{
                    ptTemp = Auxi_Geometry.Segment_NearestPoint(ptMouse, 
							ptsCorner[0], ptsCorner[1]);
					ptEndIn.X = ptEndOut.X = ptTemp.X;
					ptEndIn.Y = Bottom - m_minsize;
					ptEndOut.Y = Bottom - 4000;
				}
				else //if (iNode == Node_Border_Bottom)
				{
                    ptTemp = Auxi_Geometry.Segment_NearestPoint(ptMouse, 
							ptsCorner[2], ptsCorner[3]);
					ptEndIn.X = ptEndOut.X = ptTemp.X;
					ptEndIn.Y = Top + m_minsize;
					ptEndOut.Y = Top + 4000;
				}
				AdjustCursorPosition(ptTemp);
			}
		}
	}
	
	//------
    public override void Move(int dx, int dy)
    {
		// Shifts all four corners by the same offset and informs the other parts.
		SizeF offs = new SizeF(dx, dy);
		for (int i = 0; i < 4; i++) ptsCorner[i] += offs;
		InformRelatedElements();
    }
	
	//------
    public override bool MoveNode(int iNode, int dx, int dy, 
							Point ptMouse, MouseButtons catcher)
    {
        // Reacts to the left button only. A border drag projects the mouse onto the segment from
        // Press, moves the two corners of that border, rebuilds the cover and puts the cursor on
        // the projected point. Example: dragging the left edge to X 290 with Right at 300 stops it
        // at 284.
        bool flg = false;
		if (catcher == MouseButtons.Left)
		{
			if (iNode < Node_Body)
			{
				PointF ptEnd = Auxi_Geometry.Segment_NearestPoint(
						ptMouse, ptEndIn, ptEndOut);

				if (iNode == Node_Border_Left) //left
				{
					ptsCorner[0].X = ptsCorner[3].X = ptEnd.X;
				}
				else if (iNode == Node_Border_Right) //right
				{
					ptsCorner[1].X = ptsCorner[2].X = ptEnd.X;
				}
				else if (iNode == Node_Border_Top) //top
				{
					ptsCorner[0].Y = ptsCorner[1].Y = ptEnd.Y;
				}
				else //if (iNode == Node_Border_Bottom) //bottom
				{
					ptsCorner[2].Y = ptsCorner[3].Y = ptEnd.Y;
				}

			    DefineCover();
				AdjustCursorPosition(ptEnd);
				flg = true;
			}
			else if (Movable) //body
			{
				Move(dx, dy);
				flg = true;
			}
			else
			{
				// A non-movable body stays put and the cursor is sent back to the press point.
				// Returning false tells the caller nothing moved.
				AdjustCursorPosition(ptPressed);
				flg = false;
			}
	    }
		
		if (flg) InformRelatedElements();
		return flg;
    }
	
	/// <summary>
	/// Pushes the current rectangle to every comment, both scales and the resizing helper. Any path
	/// that changes ptsCorner needs this call.
	/// </summary>
	private void InformRelatedElements()
	{
		RectangleF rc = PlottingArea;
		foreach (Comment_toRectangle_Uni cmnt in m_comments)
	    {
	        cmnt.ParentRect = rc;
	    }
	    m_scaleHor.RelatedRect = m_scaleVer.RelatedRect = rc;
	    m_rectcorners.Rectangle = rc;
	}


	
	//--------------
	// Registration
	//--------------
	
    public void IntoRegistry(RegistryKey regkey, string strAdd)
	{
		// The scales are saved under their own value names, then one 38-string record, then each
		// comment, the pens and the function IDs. Any exception is swallowed.
		try 
		{
			m_scaleHor.IntoRegistry(
				regkey, namePlot + strAdd + "_HorScale");			
			m_scaleVer.IntoRegistry(
				regkey, namePlot + strAdd + "_VerScale");			

			int lenFuncs = this.FunctionsAssociated.Count;
			// The string order is the layout FromRegistry reads by index and checks by count (38).
			// Adding or moving an entry requires changing both.
			regkey.SetValue(namePlot + strAdd, new string[] 
				{
					m_version.ToString(), 
					
					m_rcLimit.Left.ToString(), 
					m_rcLimit.Top.ToString(),
					m_rcLimit.Width.ToString(), 
					m_rcLimit.Height.ToString(),
					((int)ImmutableParams).ToString(),
					m_pens.Count.ToString(),//6

					this.BackColor.A.ToString(),//7
					this.BackColor.R.ToString(),//8
					this.BackColor.G.ToString(),
					this.BackColor.B.ToString(),
					this.m_bBackAsAround.ToString(),//11

					this.FrameColor.A.ToString(),//12
					this.FrameColor.R.ToString(),//13
					this.FrameColor.G.ToString(),
					this.FrameColor.B.ToString(),
					((int)this.FrameStyle).ToString(),
					this.m_bShow_Frame.ToString(),//17

					this.HorGridColor.A.ToString(),//18
					this.HorGridColor.R.ToString(),//19
					this.HorGridColor.G.ToString(),
					this.HorGridColor.B.ToString(),
					((int)this.HorGridStyle).ToString(),
					this.m_bShow_HorGrid.ToString(),//23

					this.VerGridColor.A.ToString(),//24
					this.VerGridColor.R.ToString(),//25
					this.VerGridColor.G.ToString(),
					this.VerGridColor.B.ToString(),
					((int)this.VerGridStyle).ToString(),
					this.m_bShow_VerGrid.ToString(),//29

					this.m_comments.Count.ToString(),//30
					lenFuncs.ToString(),//31
					((int)this.SegmentsToShow).ToString(),
					
					ID.ToString(),
					this.Movable.ToString(),
					this.Visible.ToString(),
					this.VisibleAsMember.ToString(),
					this.TransparentForMover.ToString()
				}, RegistryValueKind.MultiString);

			int i;
    		for (i = 0; i < m_comments.Count; i++)
			{
				m_comments[i].IntoRegistry(regkey, 
					namePlot + strAdd + "_Comment_" + i.ToString());
			}

			int iPens = this.m_pens.Count;
			// Six strings per pen: A, R, G, B, width and dash style. Example: 8 pens give 48
			// strings.
			string[] pns = new string[iPens * 6];
			for(i=0; i<iPens; i++)
			{
			    Color clr = this.m_pens[i].Color;
			    pns[i * 6] = clr.A.ToString();
			    pns[i * 6 + 1] = clr.R.ToString();
			    pns[i * 6 + 2] = clr.G.ToString();
			    pns[i * 6 + 3] = clr.B.ToString();
				pns[i * 6 + 4] = m_pens[i].Width.ToString();
				pns[i * 6 + 5] = ((int)m_pens[i].DashStyle).ToString();
			}
			regkey.SetValue(namePlot + strAdd + "_Pens", 
				pns, RegistryValueKind.MultiString);

            // No _FuncsID value is written when there are no functions, and FromRegistry then
            // skips reading one.
            if (lenFuncs > 0)
			{
    			string[] ids = new string[lenFuncs];
    			for (i = 0; i < lenFuncs; i++)
				{
					ids[i] = this.FunctionsAssociated[i].ID.ToString();
				}
				regkey.SetValue(namePlot + strAdd + "_FuncsID", 
					ids, RegistryValueKind.MultiString);
            }
		}
		catch 
		{}
    }
	
    public static PlotsArea_Uni FromRegistry(Form frm, Mover mvr, 
				RegistryKey regkey, string strAdd,
                List<Function_Origin> funcsAll)
    {
		try
		{
			// Returns null when the form or mover is missing, the record is absent, its length is
			// not 38, or its version is not 823.
			string[] sLoad = (string[])regkey.GetValue(namePlot + strAdd);
			if ((frm == null) || (mvr == null)
					|| (sLoad == null)
					|| (sLoad.Length != 38)
					|| (Convert.ToInt32(sLoad[0]) != 823)
				)
				return null;
			
			//---General------------
			Scale_Linear_Uni horScale = 
				Scale_Linear_Uni.FromRegistry(
					frm, mvr, regkey, namePlot + strAdd + "_HorScale");
			Scale_Linear_Uni verScale = 
				Scale_Linear_Uni.FromRegistry(
					frm, mvr, regkey, namePlot + strAdd + "_VerScale");
			// The scales must again form a horizontal and vertical pair sharing one rectangle, as
			// the scales constructor requires.
			if ((horScale == null) || (horScale.LineDirection != LineDir.Hor)
				|| (verScale == null) || (verScale.LineDirection != LineDir.Ver)
				|| (horScale.RelatedRect != verScale.RelatedRect))
			{
				return null;
			}

			// Saved because pl.Movable further down overwrites both scales' flags.
			bool bMovableHors = horScale.Movable;
			bool bMovableVers = verScale.Movable;
			
			PlotsArea_Uni pl = new PlotsArea_Uni(frm, mvr, 
				horScale, verScale, Auxi_Convert.ToRectangleF(sLoad, 1));
			if (pl == null)
				return null;

			pl.ImmutableParams = (Immutable) Convert.ToInt32(sLoad[5]);
			int iPens = Convert.ToInt32(sLoad[6]);
			pl.BackColor = Auxi_Convert.ToColor(sLoad, 7);
			// Applied after BackColor, because that setter recomputes the flag. A stored true then
			// replaces the back colour with the form's current colour.
			pl.BackAsAround = Convert.ToBoolean(sLoad[11]);
			
			pl.FrameColor = Auxi_Convert.ToColor(sLoad, 12);
			pl.FrameStyle = (DashStyle) Convert.ToInt32(sLoad[16]);
			pl.ShowFrame = Convert.ToBoolean(sLoad[17]);

			pl.HorGridColor = Auxi_Convert.ToColor(sLoad, 18);
			pl.HorGridStyle = (DashStyle) Convert.ToInt32(sLoad[22]);
			pl.ShowHorGrid = Convert.ToBoolean(sLoad[23]);
			
			pl.VerGridColor = Auxi_Convert.ToColor(sLoad, 24);
			pl.VerGridStyle = (DashStyle) Convert.ToInt32(sLoad[28]);
			pl.ShowVerGrid = Convert.ToBoolean(sLoad[29]);
			
			int iCmnts = Convert.ToInt32(sLoad[30]);
			int iFuncs = Convert.ToInt32(sLoad[31]);
			pl.SegmentsToShow = (SegmentLocation) Convert.ToInt32(sLoad[32]);

			//Comments	
			for (int iC = 0; iC < iCmnts; iC++)
			{
                Comment_toRectangle_Uni cmnt = 
					Comment_toRectangle_Uni.FromRegistry(
						frm, mvr, regkey, namePlot + strAdd + "_Comment_" + iC.ToString());
				// A single unreadable comment makes the whole load fail.
				if (cmnt != null)
				    pl.AddComment(cmnt);
				else
					return null;
			} 

			//Pens
			string[] loadPens = (string[])regkey.GetValue(
				namePlot + strAdd + "_Pens");
			// Pens are used only when the stored count matches. Unreadable pens are dropped, and
			// if fewer than m_minPens remain, the Pens setter keeps the default pens.
			if ((loadPens != null) && (loadPens.Length == iPens * 6))
			{
				List<Pen> pens = new List<Pen>();
				for (int iP = 0; iP < iPens; iP++)
				{
					Pen pn = Auxi_Convert.ToPen(loadPens, iP * 6);
					if (pn != null)
						pens.Add(pn);
				}
				pl.Pens = pens;
			}
			
			//Functions
			if ((iFuncs > 0) && (funcsAll != null) && (funcsAll.Count > 0))
			{
				string[] ids = (string[])regkey.GetValue(
					namePlot + strAdd + "_FuncsID");
				if ((ids != null) && (ids.Length > 0))
				{
					for (int i = 0; i < ids.Length; i++)
					{
						long id = Convert.ToInt64(ids[i]);
						for (int j = 0; j < funcsAll.Count; j++)
						{
							if (id == funcsAll[j].ID) 
							{
								pl.AddFunction(funcsAll[j]);
								break;
							}
						}
					}
				}
			}
			
			// Applied before the scales' own saved flags are restored, so that the scales keep
			// their saved values.
			pl.Movable = Convert.ToBoolean(sLoad[34]);

			pl.HorScale.Movable = bMovableHors;
			pl.VerScale.Movable = bMovableVers;
			
			// Visibility comes last, after all parts exist, so the setters reach every comment and
			// both scales.
			pl.Visible = Convert.ToBoolean(sLoad[35]);
			pl.VisibleAsMember = Convert.ToBoolean(sLoad[36]);
			pl.TransparentForMover = Convert.ToBoolean(sLoad[37]);

			return pl;
		}
		catch
		{
		    return null;
		}
	}
	
	
	//---------
	// Storage
	//---------	
	
    public void IntoFile(BinaryWriter bw)
	{ 
	    // Write order must match FromFile field by field: version, limit, scales, flags and
	    // colours, counts, then comments, pens, function IDs, ID and the four state flags.
	    try
		{
		    bw.Write(m_version);
			
            Auxi_IO.Write_RectangleF(bw, AreaOfLimit);
			
			m_scaleHor.IntoFile(bw);
			m_scaleVer.IntoFile(bw);
			
		    bw.Write((int)ImmutableParams);
			bw.Write(Pens.Count);
			
			Auxi_IO.Write_Color(bw, BackColor);
			bw.Write(m_bBackAsAround);

			Auxi_IO.Write_Color(bw, FrameColor);
			bw.Write((int)FrameStyle);
			bw.Write(m_bShow_Frame);

			Auxi_IO.Write_Color(bw, HorGridColor);
			bw.Write((int) HorGridStyle);
			bw.Write(m_bShow_HorGrid);

			Auxi_IO.Write_Color(bw, VerGridColor);
			bw.Write((int) VerGridStyle);
			bw.Write(m_bShow_VerGrid);
			
			bw.Write(Comments.Count);
			bw.Write(FunctionsAssociated.Count);
			bw.Write((int) SegmentsToShow);

			{
                for (int i = 0; i < Comments.Count; i++)
			    {
				    Comments[i].IntoFile(bw);
			    }

				for (int i = 0; i < Pens.Count; i++)
				{
					Auxi_IO.Write_Pen(bw, Pens[i]);
				}
				
				for (int i = 0; i < FunctionsAssociated.Count; i++)
				{
					bw.Write(FunctionsAssociated[i].ID);
				}
			}
			
			// FromFile reads this value without using it, so a loaded area keeps its own ID.
			bw.Write(ID);

			bw.Write(Movable);
			bw.Write(Visible);
			bw.Write(VisibleAsMember);
			bw.Write(TransparentForMover);
		}
		catch
		{}
    }
	
    public static PlotsArea_Uni FromFile(Form frm, Mover mvr, 
				BinaryReader br, List<Function_Origin> funcsAll)
	{
		try
		{
		    // The version is read before anything else. Any value other than 823 stops the load.
		    int version = br.ReadInt32();
			if ((frm == null) || (mvr == null)
					|| (version != 823))
				return null;
			
			//---General------------
			RectangleF rcLimit = Auxi_IO.Read_RectangleF(br);


			Scale_Linear_Uni horScale = Scale_Linear_Uni.FromFile(
					frm, mvr, br);
			Scale_Linear_Uni verScale = Scale_Linear_Uni.FromFile(
					frm, mvr, br);
			// Unlike FromRegistry, the scales' directions and shared rectangle are not checked
			// before the constructor.
			if ((horScale == null) || (verScale == null))
			    return null;

			bool bMovableHors = horScale.Movable;
			bool bMovableVers = verScale.Movable;
			
			PlotsArea_Uni pl = new PlotsArea_Uni(frm, mvr, 
				horScale, verScale, rcLimit);
			if (pl == null)
				return null;

			pl.ImmutableParams = (Immutable) br.ReadInt32();
			int iPens = br.ReadInt32();

			pl.BackColor = Auxi_IO.Read_Color(br);
			pl.BackAsAround = br.ReadBoolean();

			pl.FrameColor = Auxi_IO.Read_Color(br);
			pl.FrameStyle = (DashStyle) br.ReadInt32();
			pl.ShowFrame = br.ReadBoolean();

			pl.HorGridColor = Auxi_IO.Read_Color(br);
			pl.HorGridStyle = (DashStyle) br.ReadInt32();
			pl.ShowHorGrid = br.ReadBoolean();

			pl.VerGridColor = Auxi_IO.Read_Color(br);
			pl.VerGridStyle = (DashStyle) br.ReadInt32();
			pl.ShowVerGrid = br.ReadBoolean();

			int iCmnts = br.ReadInt32();
			int iFuncs = br.ReadInt32();
			pl.SegmentsToShow = (SegmentLocation) br.ReadInt32();

			//Comments	
			for (int iC = 0; iC < iCmnts; iC++)
			{
                Comment_toRectangle_Uni cmnt = 
					Comment_toRectangle_Uni.FromFile(
						frm, mvr, br);
				if (cmnt != null)
				    pl.AddComment(cmnt);
				else
					return null;
			} 

			//Pens
			List<Pen> pens = new List<Pen>();				
			// The pens are always assigned here. If fewer than m_minPens could be read, the setter
			// leaves the defaults in place.
			for (int iP = 0; iP < iPens; iP++)
			{
				Pen pn = Auxi_IO.Read_Pen(br);
				if (pn != null)
					pens.Add(pn);
			}
			pl.Pens = pens;
			
			//Functions
			for (int iFn = 0; iFn < iFuncs; iFn++)
			{
				// Each stored ID is read even when nothing matches, so that the stream stays
				// aligned for the fields after it.
				long id = br.ReadInt64();
				for (int iFunc = 0; iFunc < funcsAll.Count; iFunc++)
				{
					if (id == funcsAll[iFunc].ID) 
					{
						pl.AddFunction(funcsAll[iFunc]);
						break;
					}
				}
			}
			
			br.ReadInt64(); //for backward compatibility

			// The same order as in FromRegistry: the area's Movable first, then the scales' saved
			// flags.
			pl.Movable = br.ReadBoolean();

			pl.HorScale.Movable = bMovableHors;
			pl.VerScale.Movable = bMovableVers;
			
			pl.Visible = br.ReadBoolean();
			pl.VisibleAsMember = br.ReadBoolean();
			pl.TransparentForMover = br.ReadBoolean();

			return pl;
		}
		catch
		{
		    return null;
		}
	}
}
}
