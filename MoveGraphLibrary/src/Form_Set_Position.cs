using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary {
    /// <summary>
    /// Modal dialog for a point: X and Y are typed in the given format and must lie in
    /// [minX, maxX] and [minY, maxY]; after OK the point is in NewValue.
    /// </summary>
    public class Form_Set_Position : Form {
        private PointF m_value;

        public Form_Set_Position(Point ptScreen, string title, PointF value,
                                 float minX, float maxX, float minY, float maxY, string format) {
            m_value = value;
            Text = title;
            string[] ranges = { "X from [" + minX.ToString(format) + ", " + maxX.ToString(format) + "] range",
                                "Y from [" + minY.ToString(format) + ", " + maxY.ToString(format) + "] range" };
            TextBox[] boxes = new TextBox[2];
            for (int i = 0; i < 2; i++) {
                Label lbl = new Label();
                lbl.Text = ranges[i];
                lbl.AutoSize = true;
                lbl.Location = new Point(10, 10 + 56 * i);
                Controls.Add(lbl);
                boxes[i] = Form_Set_Value.AddBox(this, 10, 34 + 56 * i, 200, (i == 0) ? value.X : value.Y, format);
            }
            Form_Set_Value.AddButtons(this, boxes[1].Bottom + 12, delegate {
                double x, y;
                if (!Form_Set_Value.ReadValue(boxes[0], minX, maxX, ranges[0], out x) ||
                    !Form_Set_Value.ReadValue(boxes[1], minY, maxY, ranges[1], out y)) return false;
                m_value = new PointF((float)x, (float)y);
                return true;
            });
            Form_Set_Value.Place(this, ptScreen);
        }
        /// <summary>The accepted point; the initial one until OK is pressed.</summary>
        public PointF NewValue { get { return m_value; } }
    }
}
