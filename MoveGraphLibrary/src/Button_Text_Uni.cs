using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Microsoft.Win32;

namespace MoveGraphLibrary
{
	#region Class Button_Text_Uni
	/// <summary>
	/// Class-serving button with text showing ability to be used together with Mover-object.
	/// </summary>
	public class Button_Text_Uni : Button_Uni
	{
		#region Constructors
		/// <summary>
		/// Constructs a uni-object to be used inside a form intentionally for moving.
		/// </summary>
		/// <param name="frm">Parent form.</param>
		/// <param name="mvr">Supervising Mover-object.</param>
		/// <param name="rc">Location and size in the client area.</param>
		/// <param name="txt">Button text.</param>
		/// <param name="fnt">Font of the text on the button.</param>
		/// <param name="clr">Foreground color (used for the text and the background gradient).</param>
		/// <param name="rc_limit">Boundary rectangle, determining space where the object may move around in the parent form. Empty rectangle (RectangleF.Empty) provides no boundaries.</param>
		public Button_Text_Uni( Form frm, Mover mvr, RectangleF rc, String txt, Font fnt,
									Color clr, RectangleF rc_limit ) : base( frm, mvr, rc, rc_limit )
		{
			// Null or empty text is replaced with "Undefined" so that measuring and splitting
			// always have a string.
			m_text = CheckedText( txt );
			m_font = fnt;
			m_color = clr;
			// The background brush starts from the Background colour provided by the base class.
			brushBack = new SolidBrush( Background );
			// Both m_text and m_font must be set before measuring. TextInLines then prepares the
			// word-per-line layout.
			sizeText = Auxi_Geometry.String_Measure( ParentForm, m_text, m_font );
			this.TextInLines();
		}


		/// <summary>
		/// Constructs a uni-object to be used inside a form intentionally for moving.
		/// </summary>
		/// <param name="frm">Parent form.</param>
		/// <param name="mvr">Supervising Mover-object.</param>
		/// <param name="rc">Location and size in the client area.</param>
		/// <param name="txt">Button text.</param>
		/// <param name="fnt">Font of the text on the button.</param>
		/// <param name="rc_limit">Boundary rectangle, determining space where the object may move around in the parent form. Empty rectangle (RectangleF.Empty) provides no boundaries.</param>
		public Button_Text_Uni( Form frm, Mover mvr, RectangleF rc, String txt, Font fnt,
								RectangleF rc_limit ) : this( frm, mvr, rc, txt, fnt, frm.ForeColor, rc_limit ) { }


		/// <summary>
		/// Constructs a uni-object to be used inside a form intentionally for moving.
		/// </summary>
		/// <param name="frm">Parent form.</param>
		/// <param name="mvr">Supervising Mover-object.</param>
		/// <param name="rc">Location and size in the client area.</param>
		/// <param name="txt">Button text.</param>
		/// <param name="clr">Color of the text on the button.</param>
		/// <param name="rc_limit">Boundary rectangle, determining space where the object may move around in the parent form. Empty rectangle (RectangleF.Empty) provides no boundaries.</param>
		public Button_Text_Uni( Form frm, Mover mvr, RectangleF rc, String txt, Color clr,
                        RectangleF rc_limit ) : this( frm, mvr, rc, txt, frm.Font, clr, rc_limit ) { }


		/// <summary>
		/// Constructs a uni-object to be used inside a form intentionally for moving.
		/// </summary>
		/// <param name="frm">Parent form.</param>
		/// <param name="mvr">Supervising Mover-object.</param>
		/// <param name="rc">Location and size in the client area.</param>
		/// <param name="txt">Button text.</param>
		/// <param name="rc_limit">Boundary rectangle, determining space where the object may move around in the parent form. Empty rectangle (RectangleF.Empty) provides no boundaries.</param>
		public Button_Text_Uni( Form frm, Mover mvr, RectangleF rc, String txt,
                                RectangleF rc_limit ) : this( frm, mvr, rc, txt, frm.Font, frm.ForeColor, rc_limit ) { }


		/// <summary>
		/// Constructs a uni-object to be used inside a form intentionally for moving.
		/// </summary>
		/// <param name="frm">Parent form.</param>
		/// <param name="mvr">Supervising Mover-object.</param>
		/// <param name="rc">Location and size in the client area.</param>
		/// <param name="txt">Button text.</param>
		/// <param name="fnt">Font of the text on the button.</param>
		/// <param name="clr">Foreground color (used for the text and the background gradient).</param>
		public Button_Text_Uni( Form frm, Mover mvr, RectangleF rc, String txt, Font fnt,
									Color clr ) : this( frm, mvr, rc, txt, fnt, clr, RectangleF.Empty ) { }


		/// <summary>
		/// Constructs a uni-object to be used inside a form intentionally for moving.
		/// </summary>
		/// <param name="frm">Parent form.</param>
		/// <param name="mvr">Supervising Mover-object.</param>
		/// <param name="rc">Location and size in the client area.</param>
		/// <param name="txt">Button text.</param>
		/// <param name="fnt">Font of the text on the button.</param>
		public Button_Text_Uni( Form frm, Mover mvr, RectangleF rc, String txt,
                        Font fnt ) : this( frm, mvr, rc, txt, fnt, frm.ForeColor ) { }


		/// <summary>
		/// Constructs a uni-object to be used inside a form intentionally for moving.
		/// </summary>
		/// <param name="frm">Parent form.</param>
		/// <param name="mvr">Supervising Mover-object.</param>
		/// <param name="rc">Location and size in the client area.</param>
		/// <param name="txt">Button text.</param>
		/// <param name="clr">Color of the text on the button.</param>
		public Button_Text_Uni( Form frm, Mover mvr, RectangleF rc, String txt,
					Color clr ) : this( frm, mvr, rc, txt, frm.Font, clr ) { }


		/// <summary>
		/// Constructs a uni-object to be used inside a form intentionally for moving.
		/// </summary>
		/// <param name="frm">Parent form.</param>
		/// <param name="mvr">Supervising Mover-object.</param>
		/// <param name="rc">Location and size in the client area.</param>
		/// <param name="txt">Button text.</param>
		public Button_Text_Uni( Form frm, Mover mvr, RectangleF rc,
					String txt ) : this( frm, mvr, rc, txt, frm.Font, frm.ForeColor ) { }
		#endregion


		#region Methods
		private String CheckedText( String txt )
		{
			if ( string.IsNullOrEmpty( txt ) )
				return "Undefined";
			else
				return txt;
		}
		#endregion


		#region Interface

        /// <summary>
        /// Copies the uni-object to be moved by another Mover-object and inside another form, for instance.
        /// Thus, the new object may be used independently from this one.
        /// </summary>
        /// <param name="frm">Destination parent form.</param>
        /// <param name="mvr">Destination supervisor Mover-object.</param>
        /// <param name="ptLT">Left top corner position for the copy.</param>
        /// <param name="src">Source button to be copied.</param>
        /// <returns>A new uni-object.</returns>
        public static Button_Text_Uni Copy( Form frm, Mover mvr, PointF ptLT, Button_Text_Uni src )
        {
            // Only size, text, font, colours, limit, back type and resizing are carried over. The
            // comment and the flags of the source are not copied.
            Button_Text_Uni btn = new Button_Text_Uni( frm, mvr,
                new RectangleF( ptLT.X, ptLT.Y, src.Width, src.Height ), src.Text, src.Font, src.TextColor, src.AreaOfLimit );
            btn.BackType = src.BackType;
            btn.BackColor = src.BackColor;
            btn.Resizing = src.Resizing;
            return btn;
        }

        /// <summary>
        /// Copies the source button content for this button.
        /// </summary>
        /// <param name="src">Source button to be copied.</param>
        public void CopyView( Button_Text_Uni src )
        {
            // Only the look is copied. The Font setter re-measures this button's own text.
            this.Font = src.Font;
            this.TextColor = src.TextColor;
            this.BackType = src.BackType;
            this.BackColor = src.BackColor;
        }


		/// <summary>
		/// Gets or sets the string to be shown on the button.
		/// </summary>
		public String Text
		{
			get { return m_text; }
			set
			{
				// Null or empty values are ignored and the old text stays. This differs from the
				// constructor, which substitutes "Undefined".
				if ( !string.IsNullOrEmpty( value ) )
				{
					m_text = value;
					sizeText = Auxi_Geometry.String_Measure( ParentForm, m_text, m_font );
					this.TextInLines();
				}
			}
		}

		/// <summary>
		/// Gets or sets the text font.
		/// </summary>
		public Font Font
		{
			get { return m_font; }
			set
			{
                // A null font is ignored. A valid font also becomes the comment's font.
                if ( value != null )
                {
                    m_font = value;
                    sizeText = Auxi_Geometry.String_Measure( ParentForm, m_text, m_font );
                    this.TextInLines();
                    CommentFont = value;
                }
			}
		}
        private void TextInLines()
        {
            // Each single space starts a new line, so "Save all files" gives 3 lines. Consecutive
            // spaces produce empty pieces that still count as lines.
            strsText = m_text.Split( new char[] { ' ' } );
            // Measurements are refreshed only for two or more pieces. For a single word, hOneStr
            // and hAllStrs keep their previous values.
            if ( strsText.Length > 1 )
            {
                sizeStrs = Auxi_Geometry.Strings_Measure( ParentForm, strsText, m_font );
                // The line height is taken from the first piece. The total is that height times
                // the number of pieces.
                hOneStr = sizeStrs[0].Height;
                hAllStrs = strsText.Length * hOneStr;
            }
        }


		/// <summary>
		/// Gets or sets the text color.
		/// </summary>
		public Color TextColor
		{
			get { return m_color; }
			set { m_color = value; }
		}

		/// <summary>
		/// Gets or sets the background color of the button.
		/// </summary>
		public Color BackColor
		{
			get { return brushBack.Color; }
			set { brushBack.Color = value; }
		}

		/// <summary>
		/// Gets or sets the button representation by background type.
		/// </summary>
		public ButtonBackType BackType
		{
			get { return typeBack; }
			set { typeBack = value; }
		}


		/// <summary>
		/// Initiates or activates a builtin form for tuning the graphical properties of this button.
		/// </summary>
		/// <param name="onChanged">A method of a user display form to be activated after a parameter change. Use default value null if not needed.</param>
		/// <param name="ptScreen">Screen position of the form upper-left corner.</param>
		public void Modify( EventHandler onChanged, Point ptScreen )
		{
			// A new tuning form is created only when TuningForm is null. Otherwise the call does
			// nothing.
			if ( TuningForm == null )
			{
				Form_Tuning_Button_Text_Uni formT = new Form_Tuning_Button_Text_Uni( ptScreen );
				// Owning the form by the parent keeps it tied to the parent form's window.
				formT.Owner = ParentForm;
				formT.InitParams( this );
				if ( onChanged != null )
					formT.Changed += onChanged;
				formT.Show();
			}
		}


		/// <summary>
		/// Gets or sets the tuning form of this button.
		/// </summary>
		public Form_Tuning_Button_Text_Uni TuningForm { get { return formTuning; } set { formTuning = value; } }

		/// <summary>
		/// Closes the tuning form.
		/// </summary>
		public void CloseTuningForm()
		{
			if ( formTuning != null )
				formTuning.Close();
		}
		#endregion


		#region Redefinitions

		/// <summary>
		/// Draws the button with text on.
		/// </summary>
		/// <param name="grfx">Display graphics context.</param>
		public override void Draw( Graphics grfx )
		{
			if ( Visible && VisibleAsMember )
			{
				Rectangle rc = Rectangle.Round( MainElementArea );

				// The text area is the button inset by 2 pixels on each side.
				RectangleF rcText = new RectangleF( Left + 2f, Top + 2f,
					Width - 4f, Height - 4f );

				if ( AreaOfLimit != RectangleF.Empty )
					grfx.SetClip( AreaOfLimit );

				Color clrText;
				if ( Enabled )
				{
					ButtonState style = Pressed ? ButtonState.Checked : ButtonState.Normal;
					// Unicolor buttons get the system frame with the back brush filled inside it. Any
					// other type is drawn by the helper with the Background colour.
					if ( typeBack == ButtonBackType.Unicolor )
					{
						ControlPaint.DrawButton( grfx, rc, style );
						grfx.FillRectangle( brushBack, rcText );
					}
					else
						Auxi_Drawing.Button( grfx, rc, style, Background );
					clrText = m_color;
				}
				else
				{
					// A disabled button is drawn as white with a light gray frame and light gray
					// text, and its back type is ignored.
					grfx.FillRectangle( Brushes.White, rc );
					grfx.DrawRectangle( Pens.LightGray, rc );
					clrText = Color.LightGray;
				}

				grfx.ResetClip();

                RectangleF rcDraw;
                // The text is clipped to the inset area, further limited by the limit area, so it
                // never spills over the frame. If the two do not overlap, Intersect returns an
                // empty rectangle and no text appears.
                if ( AreaOfLimit == RectangleF.Empty )
                    rcDraw = rcText;
                else
                    rcDraw = RectangleF.Intersect( AreaOfLimit, rcText );

                grfx.SetClip( rcDraw );

				PointF ptCenter = Auxi_Geometry.Middle( rc );
                // The layout is chosen in this order: one line if the whole text fits the width,
                // then one word per line if the stack fits the height, otherwise one line clipped
                // at the edges.
                if ( sizeText.Width < rcDraw.Width )
                    Auxi_Drawing.Text( grfx, m_text, m_font, 0.0,
											clrText, ptCenter, TextBasis.M );
                else if ( bAutoSplit && hAllStrs <= rcDraw.Height )
                {
                    // This value centres the stack vertically. With 3 lines of height 14, hAllStrs
                    // is 42 and y0 is centre − 21 + 7 = centre − 14, so the lines sit at −14, 0
                    // and +14.
                    float y0 = ptCenter.Y - hAllStrs / 2 + hOneStr / 2;
                    for ( int i = 0; i < (int)strsText.Length; i++ )
                        Auxi_Drawing.Text( grfx, strsText[i], m_font, 0.0,
                            clrText, new PointF( ptCenter.X, y0 + i * hOneStr ), TextBasis.M );
                }
                else
                    Auxi_Drawing.Text( grfx, m_text, m_font, 0.0,
											clrText, ptCenter, TextBasis.M );

				grfx.ResetClip();

				// The comment is drawn after the clip is reset, so it is not confined to the
				// button.
				if ( CommentExist )
					Comment.Draw( grfx );
			}
		}


		/// <summary>
		/// Writes this object attributes into the Windows registry key.
		/// </summary>
		/// <param name="regkey">Registry hierarchy point.</param>
		/// <param name="strAdd">Additive string named as this object.</param>
		public override void IntoRegistry( RegistryKey regkey, String strAdd )
		{
			try
			{
				// This writes 29 entries: 0 version, 1–4 rectangle, 5 text, 6–8 font name, size in
				// points and style, 9–12 text ARGB, 13–16 limit, 17–20 back ARGB, 21 back type, 22
				// resizing, 23–28 flags.
				regkey.SetValue( Button_Text_Uni.nameMain + strAdd,
					new string[]
					{
						m_version.ToString(),
						Left.ToString(), Top.ToString(), Width.ToString(), Height.ToString(),
						m_text, m_font.Name.ToString(), m_font.SizeInPoints.ToString(),
						((int)(m_font.Style)).ToString(),
						m_color.A.ToString(), m_color.R.ToString(), m_color.G.ToString(), m_color.B.ToString(),
						AreaOfLimit.Left.ToString(), AreaOfLimit.Top.ToString(),
						AreaOfLimit.Width.ToString(), AreaOfLimit.Height.ToString(),
						BackColor.A.ToString(), BackColor.R.ToString(), BackColor.G.ToString(), BackColor.B.ToString(),
						((int)typeBack).ToString(), ((int)Resizing).ToString(),
						CommentExist.ToString(), Enabled.ToString(), Movable.ToString(), Visible.ToString(),
						VisibleAsMember.ToString(), TransparentForMover.ToString()
					},
					RegistryValueKind.MultiString
				);
				
				// The comment is stored under a name derived from this button's name, and
				// FromRegistry reads it back under the same name.
				if ( CommentExist )
					Comment.IntoRegistry( regkey, nameMain + strAdd );

			}
			catch { }
		}


		/// <summary>
		/// Calls an object constructor by parameters of the Windows registry to build a new self.
		/// </summary>
		/// <param name="frm">Parent form to own the new object.</param>
		/// <param name="mvr">Supervisor Mover-object to be associated with the new object.</param>
		/// <param name="regkey">Registry hierarchy point.</param>
		/// <param name="strAdd">Additive string named as the examinated object.</param>
		/// <returns>A new object with the registry parameters or null otherwise.</returns>
		public static Button_Text_Uni FromRegistry( Form frm, Mover mvr, RegistryKey regkey, String strAdd )
		{
			return FromRegistry_By( frm, mvr, regkey, strAdd,
				( rc, txt, fnt, clr, rc_limit ) => new Button_Text_Uni( frm, mvr, rc, txt, fnt, clr, rc_limit ) );
		}


		/// <summary>
		/// Calls the given constructor (of this class or a derived one) by parameters of the Windows registry to build a new object.
		/// </summary>
		/// <param name="create">Builds the object from its area, text, font, text color and boundary rectangle.</param>
		protected static T FromRegistry_By<T>( Form frm, Mover mvr, RegistryKey regkey, String strAdd,
			Func<RectangleF, String, Font, Color, RectangleF, T> create ) where T : Button_Text_Uni
		{
			try
			{
				string[] strProps = (string[])regkey.GetValue( nameMain + strAdd );

				// Only exactly 29 entries with version 823 are accepted. Anything else gives null.
				if ( frm != null && mvr != null && strProps != null && strProps.Length == 29
					&& Convert.ToInt32( strProps[0] ) == 823 )
				{
					T btn = null;
					btn = create(
						Auxi_Convert.ToRectangleF( strProps, 1 ), strProps[5],
						Auxi_Convert.ToFont( strProps, 6 ), Auxi_Convert.ToColor( strProps,9 ),
						Auxi_Convert.ToRectangleF( strProps, 13 )
					);
					if ( btn != null )
					{
						btn.BackColor = Auxi_Convert.ToColor( strProps, 17 );

						btn.BackType = (ButtonBackType)Convert.ToInt32( strProps[21] );
						btn.Resizing = (Resizing)Convert.ToInt32( strProps[22] );

						bool flagComment = Convert.ToBoolean( strProps[23] );
						// If the comment flag is set but the comment cannot be restored, the whole
						// button is rejected.
						if ( flagComment )
						{
							Comment_toRectangle_Uni comment =
								Comment_toRectangle_Uni.FromRegistry( frm, mvr, regkey, nameMain + strAdd );
							if ( comment != null )
								btn.Comment = comment;
							else
								return null;
						}

						btn.Enabled = Convert.ToBoolean( strProps[24] );
						btn.Movable = Convert.ToBoolean( strProps[25] );
						btn.Visible = Convert.ToBoolean( strProps[26] );
						btn.VisibleAsMember = Convert.ToBoolean( strProps[27] );
						btn.TransparentForMover = Convert.ToBoolean( strProps[28] );
					}
					return btn;
				}
				else
					return null;
			}
			catch
			{
				return null;
			}
		}


		/// <summary>
		/// Writes this object attributes into a file by its binary writer.
		/// </summary>
		/// <param name="bw">File binary writer.</param>
		public void IntoFile( BinaryWriter bw )
		{
			try
			{
				// The file layout has no field markers. FromFile must read the fields in exactly
				// this order and with the same types.
				bw.Write( m_version );

                Auxi_IO.Write_RectangleF( bw, MainElementArea );

                // BinaryWriter writes the string with a length prefix, which ReadString consumes.
                bw.Write( Text );
                Auxi_IO.Write_Font( bw, m_font );

                Auxi_IO.Write_Color( bw, m_color );

                Auxi_IO.Write_RectangleF( bw, AreaOfLimit );

                Auxi_IO.Write_Color( bw, BackColor );

                bw.Write( (int)typeBack ); bw.Write( (int)Resizing );
                bw.Write( CommentExist ); bw.Write( Enabled ); bw.Write( Movable );
                bw.Write( Visible ); bw.Write( VisibleAsMember ); bw.Write( TransparentForMover );

                // The comment data always comes last, after all six flags.
                if ( CommentExist )
                    Comment.IntoFile( bw );
            }
            catch
            {}
        }


		/// <summary>
		/// Calls an object constructor by information from a file via its binary reader to build a new self.
		/// </summary>
		/// <param name="frm">Parent form to own the new object.</param>
		/// <param name="mvr">Supervisor Mover-object to be associated with the new object.</param>
		/// <param name="br">File binary reader.</param>
		/// <returns>A new object with the file parameters or null otherwise.</returns>
		public static Button_Text_Uni FromFile( Form frm, Mover mvr, BinaryReader br )
		{
			try
			{
				// The version is read first. On any null return the reader has already advanced,
				// and its position is not restored.
				int version = br.ReadInt32();

				if ( frm != null && mvr != null && version == 823 )
				{
					Button_Text_Uni btn = null;
					// C# evaluates arguments left to right, so the reads follow the written order:
					// rectangle, text, font, colour, limit.
					btn = new Button_Text_Uni( frm, mvr,
						Auxi_IO.Read_RectangleF( br ), br.ReadString(), Auxi_IO.Read_Font( br ),
						Auxi_IO.Read_Color( br ), Auxi_IO.Read_RectangleF( br )
					);
					if ( btn != null )
					{
						btn.BackColor = Auxi_IO.Read_Color( br );

						btn.BackType = (ButtonBackType)br.ReadInt32();

						btn.Resizing = (Resizing)br.ReadInt32();

						// All six flags come before the comment data in the stream. They must be
						// read into locals before the comment and applied afterwards.
						bool flagComment = br.ReadBoolean();
						bool flagEnabled = br.ReadBoolean();
						bool flagMovable = br.ReadBoolean();
						bool flagVisible = br.ReadBoolean();
						bool flagVisibleAsM = br.ReadBoolean();
						bool flagTransparent = br.ReadBoolean();

						if ( flagComment )
						{
							Comment_toRectangle_Uni comment =
								Comment_toRectangle_Uni.FromFile( frm, mvr, br );
							if ( comment != null )
								btn.Comment = comment;
							else
								return null;
						}

						btn.Enabled = flagEnabled;
						btn.Movable = flagMovable;
						btn.Visible = flagVisible;
						btn.VisibleAsMember = flagVisibleAsM;
						btn.TransparentForMover = flagTransparent;
					}
					return btn;
				}
				else
					return null;
			}
			catch
			{
				return null;
			}
		}

		#endregion


        #region Fields
        private string m_text;
		private Font m_font;
		private Color m_color;
		private SolidBrush brushBack;
        private SizeF sizeText;

        private String[] strsText;
        private SizeF[] sizeStrs;
        /// <summary>
        /// These are set only by TextInLines, and only when the text has more than one piece.
        /// Before that they stay zero.
        /// </summary>
        private float hOneStr, hAllStrs;

		private Form_Tuning_Button_Text_Uni formTuning;
		private const string nameMain = "Button_Text_Uni_";

        /// <summary>
        /// This must equal the literal 823 checked in FromRegistry and FromFile.
        /// </summary>
        private int m_version = 823;
		private ButtonBackType typeBack = ButtonBackType.Gradient;

        /// <summary>
        /// This enables word stacking in Draw. No member of this class changes it.
        /// </summary>
        private bool bAutoSplit = true;
		#endregion
	}
	#endregion
}
