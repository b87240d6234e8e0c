namespace UserDrivenApplications
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using MoveGraphLibrary;

    public class Form_PersonPlusBus : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip menuOnJoint;
        private System.Windows.Forms.ToolStripMenuItem miRemoveJoint;
        private System.Windows.Forms.ContextMenuStrip menuOnInfo;
        private System.Windows.Forms.ToolStripMenuItem miModify_Info;
        private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
        private System.Windows.Forms.ToolStripMenuItem miDefaultView;
        private System.Windows.Forms.ContextMenuStrip menuOnSegment;
        private System.Windows.Forms.ToolStripMenuItem miRemoveAllJoints;
        private System.Windows.Forms.ContextMenuStrip menuOnPerson;
        private System.Windows.Forms.ToolStripMenuItem miModify_Person;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuOnJoint = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miRemoveJoint = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Info = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnSegment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miRemoveAllJoints = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnPerson = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miModify_Person = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnJoint.SuspendLayout();
            this.menuOnInfo.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.menuOnSegment.SuspendLayout();
            this.menuOnPerson.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuOnJoint
            // 
            this.menuOnJoint.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRemoveJoint});
            this.menuOnJoint.Name = "menuOnJoint";
            this.menuOnJoint.ShowImageMargin = false;
            this.menuOnJoint.Size = new System.Drawing.Size(153, 26);
            this.menuOnJoint.Text = "Delete joint";
            // 
            // miRemoveJoint
            // 
            this.miRemoveJoint.Name = "miRemoveJoint";
            this.miRemoveJoint.Size = new System.Drawing.Size(152, 22);
            this.miRemoveJoint.Text = "Remove joint";
            this.miRemoveJoint.Click += new System.EventHandler(this.Click_miRemoveJoint);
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
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miDefaultView});
            this.menuOnEmpty.Name = "menuOnEmpty";
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size(146, 26);
            // 
            // miDefaultView
            // 
            this.miDefaultView.Name = "miDefaultView";
            this.miDefaultView.Size = new System.Drawing.Size(145, 22);
            this.miDefaultView.Text = "Default view";
            this.miDefaultView.Click += new System.EventHandler(this.Click_miDefaultView);
            // 
            // menuOnSegment
            // 
            this.menuOnSegment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRemoveAllJoints});
            this.menuOnSegment.Name = "menuOnSegment";
            this.menuOnSegment.ShowImageMargin = false;
            this.menuOnSegment.Size = new System.Drawing.Size(177, 26);
            this.menuOnSegment.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnSegment);
            // 
            // miRemoveAllJoints
            // 
            this.miRemoveAllJoints.Name = "miRemoveAllJoints";
            this.miRemoveAllJoints.Size = new System.Drawing.Size(176, 22);
            this.miRemoveAllJoints.Text = "Remove all joints";
            this.miRemoveAllJoints.Click += new System.EventHandler(this.Click_miRemoveAllJoints);
            // 
            // menuOnPerson
            // 
            this.menuOnPerson.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModify_Person});
            this.menuOnPerson.Name = "menuOnPerson";
            this.menuOnPerson.ShowImageMargin = false;
            this.menuOnPerson.Size = new System.Drawing.Size(128, 48);
            // 
            // miModify_Person
            // 
            this.miModify_Person.Name = "miModify_Person";
            this.miModify_Person.Size = new System.Drawing.Size(127, 22);
            this.miModify_Person.Text = "Modify...";
            this.miModify_Person.Click += new System.EventHandler(this.Click_miModify_Person);
            // 
            // Form_PersonPlusBus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(498, 403);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_PersonPlusBus";
            this.ShowIcon = false;
            this.Text = "Person with connected bus";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.menuOnJoint.ResumeLayout(false);
            this.menuOnInfo.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.menuOnSegment.ResumeLayout(false);
            this.menuOnPerson.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private int m_version = 801;
        private const string nameMain = "Main";

        private List<Person> people = new List<Person>();
        private List<Bus> buses = new List<Bus>();
        private List<BusConnection> connections = new List<BusConnection>();

        private string txtInfo =
            "Bus is connected to the border of rectangle;\n" +
            "connected end can be moved only along this border." +
            "\nBus joints can be added and deleted." +
            "\nMenu can be called anywhere except the bus end points.";

        private Mover mover;
        private Point ptMouse_Down, ptMouse_Up;
        private Bus busPressed;
        private int iPressedPoint;
        private Info_Resizable info;

        private bool bRestored = false;
        private bool bAfterInit = false;

        public static string strAddRegKey = "Form_PersonPlusBus";

        public Form_PersonPlusBus()
        {
            InitializeComponent();
            //connect the instance of Mover
            mover = new Mover(this);
        }

        private void OnLoad(object sender, EventArgs e)
        {
            DefaultView();
            RestoreFromRegistry();
            if (!bRestored)
            {
                info = new Info_Resizable(this, mover, new PointF(12, 210),
                    txtInfo, Auxi_Colours.IntermediateColor(0.75, Color.Lime, Color.White));
                this.ClientSize = Size.Round(new SizeF(
                    Math.Max(info.Right + 30, 480), info.Bottom + 30));
            }
            RenewMover();
            bAfterInit = true;
        }
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            SaveIntoRegistry();
        }

        //-----------------------Add a person and (or) a bus to corresponding lists

        private void DefaultView()
        {
            people.Clear(); buses.Clear(); connections.Clear();
            Person personA;
            RectangleF rctA = new RectangleF(100, 50, 140, 60);
            personA = new Person(this, mover, rctA, Color.Cyan, "Unknown");
            AddPerson(personA);

            List<PointF> polylineB = new List<PointF>();
            polylineB.Add(new PointF(220, 130));
            polylineB.Add(new PointF(270, 170));
            polylineB.Add(new PointF(410, 90));
            BusConnection conA;
            Bus busB = BusFromPerson(this, mover, new Pen(Color.Blue, 3),
                personA, polylineB, out conA);
            AddBus(busB);
            AddConnection(conA);

            info = new Info_Resizable(this, mover, new PointF(12, 210),
                txtInfo, Auxi_Colours.IntermediateColor(0.75, Color.Lime, Color.White));
            this.ClientSize = Size.Round(new SizeF(
                    Math.Max(info.Right + 30, 480), info.Bottom + 30));
        }

        private void AddPerson(Person prsn)
        {
            long idNew = prsn.ID, busIdNew = prsn.Bus.ID;
            foreach (Person prsnEx in people)
            {
                if (idNew == prsnEx.ID)
                {
                    MessageBox.Show("Person with such ID already exists",
                        "Problem on adding person",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            foreach (Bus busEx in buses)
            {
                if (busIdNew == busEx.ID)
                {
                    MessageBox.Show("Bus with such ID already exists",
                        "Problem on adding person",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            people.Add(prsn);
            AddBus(prsn.Bus);
        }
        private void AddBus(Bus busNew)
        {
            foreach (Bus busErlier in buses)
            {
                if (busNew.ID == busErlier.ID) return;
            }
            buses.Add(busNew);
        }
        private void AddConnection(BusConnection conNew)
        {
            foreach (BusConnection conErlier in connections)
            {
                if (conNew.ID == conErlier.ID) return;
            }
            connections.Add(conNew);
        }
        private Bus BusFromPerson(Form frm, Mover mvr, Pen pn, Person person,
            List<PointF> points, out BusConnection con)
        {
            Bus busInstead = person.Bus;
            //Recalculate nearest point for given polyline
            points[0] = Auxi_Geometry.Polyline_NearestPoint(points[0], busInstead.Points);
            Bus bus = new Bus(frm, mvr, points, pn);
            con = new BusConnection(frm, mvr, points[0], bus, EndType.Head, busInstead);
            busInstead.AddConnection(con);
            return bus;
        }

        //-------------------------------------Fill up the list of clickable objects

        private void RenewMover()
        {
            mover.Clear();
            foreach (Person person in people)
                person.IntoMover(mover, 0);
            foreach (Bus bus in buses)
                bus.IntoMover(mover, 0);
            foreach (BusConnection connection in connections)
                connection.IntoMover(mover, 0);
            info.IntoMover(mover, 0);
            if (bAfterInit) this.Invalidate();
        }

        //---------------------------------------------------------Processing events

        private void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics graph = e.Graphics;
            foreach (Person person in people) person.Draw(graph);
            foreach (Bus bus in buses) bus.Draw(graph);
            info.Draw(graph);
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            ptMouse_Down = e.Location;
            if (mover.Catch(e.Location, e.Button))
            {
                GraphicalObject gfrSource = mover.CaughtSource;
                int iSecond = mover.CaughtNode;
                if (gfrSource is BusConnection)
                {
                    (gfrSource as BusConnection).Press(e.Location, e.Button, iSecond);
                }
                else if (gfrSource is Person)
                {
                    (gfrSource as Person).Press(e.Location, e.Button, iSecond);
                }
                else if (gfrSource is Bus)
                {
                    busPressed = gfrSource as Bus;
                    busPressed.Press(e.Location, e.Button, iSecond);
                    if (e.Button == MouseButtons.Left &&
                        mover.CaughtNodeShape == NodeShape.Strip &&
                        !busPressed.Movable)
                    {
                        int iFirst = iSecond - busPressed.Points.Count;
                        PointF ptAdd = busPressed.NearestPointOnSegment(e.Location, iFirst);
                        mover.Release();
                        busPressed.InsertPoint(iFirst + 1, ptAdd);
                        this.Invalidate();
                        mover.Catch(e.Location, e.Button);
                        busPressed.InformConnections(PositionUpdate.Hard, 0, busPressed.Points.Count - 1);
                    }
                }
                else if (gfrSource is Info_Resizable)
                {
                    info.Press(e.Location, e.Button, iSecond);
                }
            }
            this.ContextMenuStrip = null;
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            ptMouse_Up = e.Location;
            double dblDist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
            int iFirst, iSecond;
            NodeShape ndSh;
            if (mover.Release(out iFirst, out iSecond, out ndSh))
            {
                GraphicalObject grfReleased = mover.ReleasedSource;
                if (e.Button == MouseButtons.Right && dblDist <= 3)
                {
                    if (grfReleased is Bus)
                    {
                        if (ndSh == NodeShape.Circle)
                        {
                            if (0 < iSecond && iSecond < busPressed.PointsNumber - 1)
                            {
                                iPressedPoint = iSecond;
                                this.ContextMenuStrip = menuOnJoint;
                            }
                        }
                        else
                            this.ContextMenuStrip = menuOnSegment;
                    }
                    else if (grfReleased is Person || grfReleased is CommentToRect)
                    {
                        this.ContextMenuStrip = menuOnPerson;
                    }
                    else if (grfReleased is Info_Resizable)
                    {
                        this.ContextMenuStrip = menuOnInfo;
                    }

                }
            }
            else
            {
                if (e.Button == MouseButtons.Right && dblDist <= 3)
                {
                    this.ContextMenuStrip = menuOnEmpty;
                }
            }
        }
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (mover.Move(e.Location)) this.Invalidate();
        }

        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            if (this.ContextMenuStrip != null)
            {
                info.CloseTuningForm();
                this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Up));
            }
        }

        private void ParamsChanged(object sender, EventArgs ea)
        {
            this.Invalidate();
        }

        private void Opening_menuOnSegment(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ToolStripItemCollection coll = menuOnSegment.Items;
            ToolStripMenuItem miTarget = coll["miRemoveAllJoints"] as ToolStripMenuItem;
            miTarget.Enabled = busPressed.PointsNumber > 2;
        }
        private void Click_miRemoveAllJoints(object sender, EventArgs e)
        {
            busPressed.RemoveAllJoints();
            this.Invalidate();
        }
        private void Click_miRemoveJoint(object sender, EventArgs e)
        {
            busPressed.RemovePoint(iPressedPoint);
            this.Invalidate();
        }

        private void Click_miModify_Person(object sender, EventArgs e)
        {
            Form_Tuning_Person form = new Form_Tuning_Person(
                this.PointToScreen(ptMouse_Up), people[0], false);
            if (form.ShowDialog()== DialogResult.OK)
            {
                Person prsn = form.Sample;
                people[0].CopyView(prsn, true);
                this.Invalidate();
            }
        }
        private void Click_miModify_Info(object sender, EventArgs e)
        {
            info.Modify(new EventHandler(ParamsChanged), this.PointToScreen(ptMouse_Up));
        }

        private void Click_miDefaultView(object sender, System.EventArgs e)
        {
            DefaultView();
            RenewMover();
        }

        //-------------------------------------------------------Save into registry

        private void SaveIntoRegistry()
        {
            string strKey = Form_Main.strRegKey + strAddRegKey;
            RegistryKey regkey = null;
            try
            {
                regkey = Registry.CurrentUser.CreateSubKey(strKey);
                if (regkey != null)
                {
                    string[] strs = new string[3];
                    strs[0] = m_version.ToString();
                    strs[1] = ClientSize.Width.ToString();
                    strs[2] = ClientSize.Height.ToString();
                    regkey.SetValue(nameMain, strs, RegistryValueKind.MultiString);
                    info.IntoRegistry(regkey, "Info");
                }
            }
            catch
            {
            }
            finally
            {
                if (regkey != null) regkey.Close();
            }
        }

        private void RestoreFromRegistry()
        {
            string strKey = Auxi_DLL_Internal.PathDefinedByExecutable();
            strKey += strAddRegKey;
            RegistryKey regkey = null;
            try
            {
                regkey = Registry.CurrentUser.OpenSubKey(strKey);
                if (regkey != null)
                {
                    string[] strs = (string[])regkey.GetValue(nameMain);
                    if (strs != null && strs.Length == 3 &&
                        Convert.ToInt32(strs[0]) == m_version)
                    {
                        this.ClientSize = Auxi_Convert.ToSize(strs, 1);
                        info = Info_Resizable.FromRegistry(this, mover, regkey, "Info");
                        if (info != null) bRestored = true;
                    }
                    regkey.Close();
                }
            }
            catch
            {
            }
            finally
            {
                if (regkey != null) regkey.Close();
            }
        }
    }
}
