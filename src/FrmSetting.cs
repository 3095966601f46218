/*
 * Modal dialog for the scale's serial settings: port, baud rate, data order, read interval, weight
 * unit and frame separator. The constructor lays out six label-and-control rows and then loads the
 * current values from the default app setting. Save checks the numeric and separator input, writes
 * every field back, saves it, and sets DialogResult to OK, which closes the dialog and tells
 * FrmMain to reopen the port.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace Cyvalix.WmsWeigh
{
    /// <summary>
    /// 电子秤设置
    /// </summary>
    public class FrmSetting : Form
    {
        /// <summary>
        /// This combo box keeps its default editable style, so a port name that GetPortNames does
        /// not list can still be typed.
        /// </summary>
        private readonly ComboBox cboPort = new ComboBox();
        private readonly TextBox txtBauderate = new TextBox();
        private readonly ComboBox cboDataFormat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtInterval = new TextBox();
        private readonly ComboBox cboWeightFormat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtSeparator = new TextBox();

        public FrmSetting()
        {
            Text = "设置";
            ClientSize = new Size(290, 270);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            cboPort.Items.AddRange(SerialPort.GetPortNames());
            // Item order matters because SelectedIndex is stored directly. Index 0 is the first
            // item here, and the same holds for the weight unit.
            cboDataFormat.Items.AddRange(new object[] { "0 正序", "1 倒序" });
            cboWeightFormat.Items.AddRange(new object[] { "0 千克", "1 克" });
            var rows = new (string, Control)[] { ("串口", cboPort), ("波特率", txtBauderate), ("数据格式", cboDataFormat), ("读取间隔", txtInterval), ("重量单位", cboWeightFormat), ("分隔符", txtSeparator) };
            // Rows are 35 px apart: row i puts its label at y = 23 + 35i and its control at y = 20
            // + 35i. The last row, i = 5, sits at y = 195, above Save at 230.
            for (var i = 0; i < rows.Length; i++)
            {
                Controls.Add(new Label { Text = rows[i].Item1, Location = new Point(20, 23 + i * 35), AutoSize = true });
                rows[i].Item2.SetBounds(100, 20 + i * 35, 170, 23);
                Controls.Add(rows[i].Item2);
            }
            var btnSave = new Button { Text = "保存", Location = new Point(100, 230), Width = 170 };
            btnSave.Click += BtnSave_Click;
            Controls.Add(btnSave);
            AcceptButton = btnSave;

            var setting = Util.GetDefaultAppSetting();
            cboPort.Text = setting.SerialPortNo;
            txtBauderate.Text = setting.Bauderate.ToString();
            // The stored DataFormat and WeightFormat must be -1, 0 or 1, because a WinForms
            // SelectedIndex outside the item range throws.
            cboDataFormat.SelectedIndex = setting.DataFormat;
            txtInterval.Text = setting.Interval.ToString();
            cboWeightFormat.SelectedIndex = setting.WeightFormat;
            txtSeparator.Text = setting.Separator.ToString();
        }

        /// <summary>
        /// 保存设置，输入有误时提示且不保存
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            // Because of short-circuiting, the interval is parsed only when the baud rate parses.
            // One message covers both fields.
            if (!int.TryParse(txtBauderate.Text, out var bauderate) || !int.TryParse(txtInterval.Text, out var interval))
            {
                Util.ShowErrorMessage("波特率和读取间隔必须是整数");
                return;
            }
            // The separator must be exactly one character; "==" and an empty box are both
            // rejected.
            if (txtSeparator.Text.Length != 1)
            {
                Util.ShowErrorMessage("分隔符必须是一个字符");
                return;
            }
            var setting = Util.GetDefaultAppSetting();
            // The typed port name is trimmed but not checked against the listed ports.
            setting.SerialPortNo = cboPort.Text.Trim();
            setting.Bauderate = bauderate;
            setting.DataFormat = cboDataFormat.SelectedIndex;
            setting.Interval = interval;
            setting.WeightFormat = cboWeightFormat.SelectedIndex;
            setting.Separator = txtSeparator.Text[0];
            setting.Save();
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
