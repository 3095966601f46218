/*
 * Weighing window. On load it opens the scale's serial port from the saved settings and fills the
 * packing-material list from HttpService.GetGoods. A timer then polls the port, appending text to
 * a shared buffer that Util.ParseWeight turns into grams; the result is kept in weight and shown
 * in large type. Enter in the tracking-number box looks up the order with the current weight, and
 * Confirm posts the weight with the chosen material; both display the reply through ShowOrder. The
 * settings dialog reopens the port with new values, and closing the form stops the timer and then
 * closes the port.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using Cyvalix.WmsWeigh.Models;
using Cyvalix.WmsWeigh.Services;

namespace Cyvalix.WmsWeigh
{
    /// <summary>
    /// 过秤主界面：读取电子秤重量，扫描物流单号，选择包装材料并更新订单
    /// </summary>
    public class FrmMain : Form
    {
        private readonly SerialPort port = new SerialPort();
        private readonly Timer timer = new Timer();
        /// <summary>
        /// Unparsed serial text carried across ticks. It is capped at its last 200 characters and
        /// cleared whenever the port is reopened.
        /// </summary>
        private string buffer = "";
        /// <summary>
        /// Last parsed weight in grams. It starts at 0, keeps its old value when a tick yields no
        /// reading, and is not reset when the port is reopened.
        /// </summary>
        private int weight;

        private readonly Label lblWeight = new Label { Location = new Point(20, 15), Size = new Size(480, 70), Text = "0 g", Font = new Font(FontFamily.GenericSansSerif, 36, FontStyle.Bold), TextAlign = ContentAlignment.MiddleRight, BorderStyle = BorderStyle.Fixed3D };
        private readonly ComboBox cboMaterial = new ComboBox { Location = new Point(100, 100), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtCode = new TextBox { Location = new Point(100, 135), Width = 200 };
        private readonly Button btnConfirm = new Button { Text = "确认", Location = new Point(320, 133), Width = 80 };
        private readonly Button btnSetting = new Button { Text = "设置", Location = new Point(420, 133), Width = 80 };
        private readonly Label lblOrder = new Label { Location = new Point(20, 175), Size = new Size(480, 110) };

        public FrmMain()
        {
            Text = ComponentInfo.ProductName + " - " + Common.Realname;
            ClientSize = new Size(520, 300);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Text = "包装材料", Location = new Point(20, 103), AutoSize = true });
            Controls.Add(new Label { Text = "物流单号", Location = new Point(20, 138), AutoSize = true });
            Controls.AddRange(new Control[] { lblWeight, cboMaterial, txtCode, btnConfirm, btnSetting, lblOrder });
            Load += FrmMain_Load;
            // The timer is stopped before the port closes so that no later tick reads from a
            // closed port.
            FormClosed += (o, e) => { timer.Stop(); port.Close(); };
            timer.Tick += Timer_Tick;
            txtCode.KeyDown += TxtCode_KeyDown;
            btnConfirm.Click += BtnConfirm_Click;
            btnSetting.Click += BtnSetting_Click;
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            OpenPort();
            var result = HttpService.GetGoods();
            // The list is filled only when Check passes, which also plays the success sound. Its
            // items are Goods objects, which BtnConfirm_Click reads back by type.
            if (Check(result))
                cboMaterial.Items.AddRange(result.Data.ToArray());
            txtCode.Focus();
        }

        /// <summary>
        /// 按设置打开电子秤串口，打不开时重量保持为0
        /// </summary>
        private void OpenPort()
        {
            // Stopping and closing first lets this method run again on an already open port, as it
            // does after saving settings. Clearing the buffer drops text read under the old
            // settings.
            timer.Stop();
            port.Close();
            buffer = "";
            var setting = Util.GetDefaultAppSetting();
            // A failure in setting the port name, setting the baud rate or opening the port is
            // caught. The timer then stays stopped, so Timer_Tick never polls an unopened port.
            try
            {
                port.PortName = setting.SerialPortNo;
                port.BaudRate = setting.Bauderate;
                port.Open();
            }
            catch (Exception ex)
            {
                Util.ShowErrorMessage($"无法打开电子秤串口“{setting.SerialPortNo}”：{ex.Message}");
                return;
            }
            timer.Interval = setting.Interval;
            timer.Start();
        }

        /// <summary>
        /// 读取串口数据并显示重量（克）
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // ReadExisting returns whatever has already been received, without waiting.
            buffer += port.ReadExisting();
            // This keeps only the newest text when no frame parses. For example, 230 characters
            // become Substring(30), which is the last 200.
            if (buffer.Length > 200)
                buffer = buffer.Substring(buffer.Length - 200);
            var value = Util.ParseWeight(buffer, Util.GetDefaultAppSetting());
            if (value.HasValue)
            {
                weight = value.Value;
                lblWeight.Text = weight + " g";
            }
        }

        /// <summary>
        /// 保存设置后按新设置重新打开串口
        /// </summary>
        private void BtnSetting_Click(object sender, EventArgs e)
        {
            // The port is reopened only on OK, which FrmSetting sets only after a valid save; the
            // using block disposes the dialog either way.
            using (var form = new FrmSetting())
                if (form.ShowDialog(this) == DialogResult.OK)
                    OpenPort();
        }

        private void TxtCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;
            // SuppressKeyPress stops the Enter keystroke from reaching the text box as a key
            // press.
            e.SuppressKeyPress = true;
            var code = GetCode();
            if (code != null)
                ShowOrder(HttpService.GetSaleOrderBy(code, weight));
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            var code = GetCode();
            if (code == null)
                return;
            // The pattern fails when nothing is selected, because SelectedItem is then null.
            if (!(cboMaterial.SelectedItem is Goods goods))
            {
                Util.ShowErrorMessage("请选择包装材料");
                return;
            }
            // The code box is cleared only after a successful post, so a failed post keeps the
            // number for a retry.
            if (ShowOrder(HttpService.PostSaleOrderBy(code, weight, goods.Id, goods.GoodsName, goods.WholesalePrice)))
            {
                txtCode.Clear();
                txtCode.Focus();
            }
        }

        /// <summary>
        /// 物流单号，为空时提示扫描并返回null
        /// </summary>
        private string GetCode()
        {
            // Trimming means a code of only spaces counts as empty.
            var code = txtCode.Text.Trim();
            if (code != "")
                return code;
            Util.ShowErrorMessage("请扫描物流单号");
            txtCode.Focus();
            return null;
        }

        private bool ShowOrder(ResponseDto<SaleOrder> result)
        {
            if (!Check(result))
                return false;
            var order = result.Data;
            var bulk = order.DeliveryBulkStatDto;
            lblOrder.Text = $"订单：{order.BillNo}    状态：{order.State}    重量：{order.PackageWeight} g\n" +
                $"运费：{order.FreightAmount}    包装费：{order.PackageAmount}    包装材料：{order.MaterialGoodsName}\n" +
                $"波次：{bulk.BillNo}    未打包：{bulk.SaleOrderNotPackageNum}    已打包：{bulk.SaleOrderIsPackageNum}";
            return true;
        }

        /// <summary>
        /// 成功时播放提示音，失败时显示错误信息
        /// </summary>
        private static bool Check<T>(ResponseDto<T> result) where T : new()
        {
            // Errcode 0 means success; any other value shows Errmsg and returns false, and no
            // sound plays.
            if (result.Errcode != 0)
            {
                Util.ShowErrorMessage(result.Errmsg);
                return false;
            }
            Util.PlaySound(true);
            return true;
        }
    }
}
