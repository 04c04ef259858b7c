/*
 * Main window of a Modbus configuration tool. It opens the shared serial port, identifies the
 * attached device, and moves three byte images between the device and .prj project files: system
 * settings, phone-book groups and alarm messages, held in clsPartsInfo's static arrays. The tree
 * decides which table ParsInfo renders into the grid, and edits flow through StartCellEdit and
 * EndCellEdit into ParsInfo. PartsInfo_To_MAddr must run before the arrays are sent to the device
 * or a file, and MAddr_To_PartsInfo follows every fill of the arrays. Connection state is held in
 * the connect button's caption, the static COMPort and Current_Modbus_Address; each child dialog
 * receives this form in its constructor.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Reflection;
using System.Collections.Generic;

namespace SMS_Utility
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Shown as the window title, and set again on connect and disconnect.
        /// </summary>
        public static String UtilityVersion = "G-451x Modbus SMS Utility V1.0.4 2024/03/15";
        /// <summary>
        /// Static, so it is shared by every instance and read through GetMdevAddress. Every request
        /// built in this class goes to this address, and connect, disconnect and a failed connect
        /// all reset it to 1.
        /// </summary>
        public static byte Current_Modbus_Address = 1;
        /// <summary>
        /// Device kind set on connect from the identification byte: 4 for 0x18, 5 for 0x19,
        /// otherwise 0. It picks the reboot labels, gates the PIN prompt and hides voice.
        /// </summary>
        public static byte ModuleName = 0;
        private clsPartsInfo ParsInfo = new clsPartsInfo();
        /// <summary>
        /// Built with the address value at field initialisation. RebootDevice and RecoverDevice
        /// call Update_MAddr before their commands so MdevCmd uses the current address.
        /// </summary>
        private clsModbus MdevCmd = new clsModbus(Current_Modbus_Address);
        private clsMData MdevData = new clsMData();
        /// <summary>
        /// Static so other forms can reach it. It is configured in frmMain_Load and named from the
        /// port combo box.
        /// </summary>
        public static SerialPort COMPort = new SerialPort();
        /// <summary>
        /// Project file name without its directory, shown in the root tree node.
        /// </summary>
        private String CurrentPrjName = "";
        /// <summary>
        /// Table key (a clsPartsInfo.TreeName_* value) of the node last rendered. With
        /// SelectedNode_Index it addresses ParsInfo in every grid edit.
        /// </summary>
        private String SelectedNode_Type = "";

        /// <summary>
        /// Check-box cell placed last by the table render; a new one is made for each "chk" row.
        /// </summary>
        private DataGridViewCheckBoxCell dgchkParts = new DataGridViewCheckBoxCell();
        /// <summary>
        /// Last cell entered, -1 until the first CellEnter. tspDownload_Click uses these to commit
        /// an edit still open when Download is clicked.
        /// </summary>
        private int dgvTableColumnIndex = -1;
        private int dgvTableRowIndex = -1;
        /// <summary>
        /// Combo cell placed by StartCellEdit. EndCellEdit reads its Value back when it swaps in a
        /// text cell.
        /// </summary>
        private DataGridViewComboBoxCell dgcobParts = new DataGridViewComboBoxCell();
        /// <summary>
        /// Choices of the combo cell being built.
        /// </summary>
        private List<String> strItem = new List<String>();

        /// <summary>
        /// Localised strings. Handlers compare the connect button's caption with the connect and
        /// disconnect entries to know the connection state, so the two entries must differ.
        /// </summary>
        private ResourceManager rm;
        public String strLanguage;
        public String strLanguageCode;
        /// <summary>
        /// Kept open between project actions so Save writes into the same file. New, Open and Save
        /// As close it and replace it; Exit closes it.
        /// </summary>
        private FileStream CurrentPrjFStream;
        /// <summary>
        /// Node painted blue by MouseLeave; AfterSelect and tspUpload_Click repaint it white on
        /// black.
        /// </summary>
        private TreeNode preSelectNode;
        /// <summary>
        /// Index of the selected node among its siblings; 0 for System.
        /// </summary>
        private int SelectedNode_Index;
        /// <summary>
        /// Number of check-box cells placed in the last table render.
        /// </summary>
        private int dgchkCount;

        public frmMain()
        {
            // Both language fields start from the saved default setting.
            strLanguage = strLanguageCode = Properties.Settings.Default.DefaultLang;
            InitializeComponent();
            // Mono keeps a read-only column over its cells' own ReadOnly; AfterSelect sets each cell's.
            Value.ReadOnly = false;
            // Mono keeps the keys with the grid while a cell is edited, so a combo's arrow keys would also move the row;
            // and it loses the focus when the grid is left while that combo has it
            dgvParsTable.EditingControlShowing += (s, e) => { if (e.Control is ComboBox) BeginInvoke((MethodInvoker)(() => e.Control.Focus())); };
            dgvParsTable.Leave += (s, e) => BeginInvoke((MethodInvoker)(() => { if (ActiveControl != null) ActiveControl.Focus(); }));
            // Node keys matter: AfterSelect, MouseDown and Refresh_PhoneBook find the tables by
            // Name ("System", "COM1", "PBook", "AlarmSms"). The second argument is only the shown
            // text.
            tvwSysPars.Nodes[0].Nodes.Add("System", clsPartsInfo.TreeName_SYSTEM);
            tvwSysPars.Nodes[0].Nodes.Add("COM1", clsPartsInfo.TreeName_COM1);
            tvwSysPars.Nodes[0].Nodes.Add("PBook", clsPartsInfo.TreeName_PBOOK);
            TreeNode nodeAlarm = tvwSysPars.Nodes[0].Nodes.Add("AlarmSms", clsPartsInfo.TreeName_ALARMMSG);
            // One child per alarm channel, with the zero-padded index as key and text; for
            // example, i = 7 gives Channel007. The child's Index later becomes SelectedNode_Index
            // for the alarm table.
            for (int i = 0; i < clsPartsInfo.iAlarmChannel_Max; i++)
            {
                nodeAlarm.Nodes.Add("Channel" + i.ToString("000"), "Channel" + i.ToString("000"));
            }
            // The base name must match the embedded resource, or every rm.GetString call fails.
            rm = new ResourceManager("SMS_Utility.Properties.Resources", Assembly.GetExecutingAssembly());
            this.Text = UtilityVersion;
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Selecting index 0 raises SelectedIndexChanged, which assigns PortName, so the port
            // is named before any connect.
            PortSort(tsp_cobCOM);
            if (tsp_cobCOM.Items.Count > 0)
            {
                tsp_cobCOM.SelectedIndex = 0;
            }

            // 8 data bits, no parity and one stop bit at 115200 baud. Reads time out after 1500 ms
            // instead of blocking.
            COMPort.BaudRate = 115200;
            COMPort.Parity = Parity.None;
            COMPort.StopBits = StopBits.One;
            COMPort.DataBits = 8;
            COMPort.ReadTimeout = 1500;
            // Stays off until a connect finds a device whose firmware passes the version check.
            LogButton.Enabled = false;
        }

        private void PortSort(ToolStripComboBox PortComBox)
        {
            // Array.Sort compares the names as text, so COM10 is listed before COM2.
            String[] ports = SerialPort.GetPortNames();

            Array.Sort(ports);
            // Fills tsp_cobCOM and rebuilds the list from scratch on each call, so unplugged ports
            // disappear.
            tsp_cobCOM.Items.Clear();

            foreach (String s in ports)
            {
                tsp_cobCOM.Items.Add(s);
            }
        }

        /// <summary>
        /// Toggles the connection, using the button caption as the state. When it reads the connect
        /// string, the port is reopened and the device probed; when it reads the disconnect string,
        /// everything is torn down. A failed probe or any exception falls through to the tail at
        /// the end, which closes the port and disables the device buttons.
        /// </summary>
        private void tspConnect_Click(object sender, EventArgs e)
        {
            String strTemp;
            Boolean flag;
            FormLog formLog = new FormLog(this);
            frmPINCode frmPIN = new frmPINCode(this);
            // With no port listed there is nothing to open.
            if (tsp_cobCOM.Items.Count == 0)
            {
                return;
            }
            tsplblCmdStatus.ForeColor = Color.Blue;
            if (tspConnect.Text == rm.GetString("strlblConnect"))
            {
                try
                {
                    // A port left open is closed and reopened, so the probe starts on a fresh
                    // port.
                    if (COMPort.IsOpen)
                    {
                        COMPort.Close();
                        tsplblPortStatus.Text = "COM Port Closed";
                    }
                    COMPort.Open();
                    tsplblPortStatus.Text = "COM Port Connected";

                    //////// The address is fixed to the Utility.
                    if (Mdev_GetIfUtility() == 1)
                    {
                        Current_Modbus_Address = 1;
                        flag = true;
                    }
                    else
                    {
                        // Both 0 (not supported) and -1 (read error) from Mdev_GetIfUtility end
                        // here.
                        strTemp = rm.GetString("strNotConnectToDevice");
                        MessageBox.Show(strTemp);
                        flag = false;
                    }

                    if (flag)
                    {
                        tspConnect.Text = rm.GetString("strlblDisconnect");
                        Cursor = Cursors.Default;
                        strTemp = rm.GetString("strConnectToDev");
                        MessageBox.Show(strTemp);
                        tsplblCmdStatus.Text = strTemp;
                        tsplblMdevAddr.Text = Current_Modbus_Address.ToString();
                        EnableConnectedFun();
                        // Reads 6 registers from address 19. Byte 11 of the reply identifies the
                        // device kind, and bytes 0 to 2 hold the firmware version.
                        MdevCmd.Mdev_ReadAI(Current_Modbus_Address, 19, 6, out MdevData);
                        // ToString("X") gives upper-case hex without padding, so "18" matches 0x18
                        // (24) and "19" matches 0x19 (25).
                        if (MdevData.bdata[11].ToString("X") == "18")
                        {
                            ModuleName = 4;
                            this.Text = UtilityVersion;
                            tsmResetGT530.Text = "Reboot GTP-541M";
                            ParsInfo.EnableAlarmMode();
                            ParsInfo.EnableRecieveSMSFilter();
                            String strFwVersion;
                            // The three version bytes become dotted text; bytes 1, 1 and 8 give a
                            // label ending in 1.1.8.
                            strFwVersion = "SMS-MB FV" + MdevData.bdata[0].ToString() + ".";
                            strFwVersion += MdevData.bdata[1].ToString() + ".";
                            strFwVersion += MdevData.bdata[2].ToString();                            
                            tsplblFwVersion.Text = strFwVersion;
                            // System.Version compares major, then minor, then build: 1.1.8 and
                            // 1.2.0 enable the log button, 1.1.7 does not.
                            if (new Version(MdevData.bdata[0], MdevData.bdata[1], MdevData.bdata[2]) >= new Version(1, 1, 8))
                            {
                                LogButton.Enabled = true;
                            }
                        }
                        else if (MdevData.bdata[11].ToString("X") == "19")
                        {
                            ModuleName = 5;
                            this.Text = UtilityVersion;
                            tsmResetGT530.Text = "Reboot G-451x";
                            ParsInfo.EnableAlarmMode();
                            ParsInfo.EnableRecieveSMSFilter();
                            String strFwVersion;
                            strFwVersion = "SMS-MB FV" + MdevData.bdata[0].ToString() + ".";
                            strFwVersion += MdevData.bdata[1].ToString() + ".";
                            strFwVersion += MdevData.bdata[2].ToString();
                            tsplblFwVersion.Text = strFwVersion;
                            LogButton.Enabled = true;

                            // Kind 5 never gets voice rows. Alarm data is also disabled when
                            // FormLog reports no SD card.
                            ParsInfo.DisbaleVoice();
                            if (!formLog.ModbusSdExist())
                            {
                                ParsInfo.DisableAlarmData();
                            }
                        }
                        else
                        {
                            ModuleName = 0;
                            ParsInfo.DisableAlarmMode();
                        }
                        // Only kind 5 is checked for PIN state. Any nonzero status opens the PIN
                        // dialog modally before the table is redrawn.
                        if (ModuleName == 5 && frmPIN.GetPINStatus() != 0)
                        {
                            frmPIN.ShowDialog(this);
                        }
                        // Redraws the grid for the current node so the enable and disable calls on
                        // ParsInfo show at once. The handler ignores its arguments, so nulls are
                        // accepted.
                        tvwSysPars_AfterSelect(null, null);
                        // Success returns here and skips the failure tail below.
                        return;
                    }
                }
                catch (Exception err)
                {
                    // The exception is only shown; control then drops to the failure tail.
                    MessageBox.Show(err.Message);
                }
            }
            else if (tspConnect.Text == rm.GetString("strlblDisconnect"))
            {
                // Disconnect branch: closes the port, restores the connect caption, resets the
                // address and alarm mode, and redraws the table.
                Cursor = Cursors.Default;
                COMPort.Close();
                tsplblPortStatus.Text = "COM Port Closed";
                tspConnect.Text = rm.GetString("strlblConnect");
                strTemp = rm.GetString("strlblDisconnect");
                tsplblCmdStatus.Text = strTemp;
                Current_Modbus_Address = 1;
                tsplblMdevAddr.Text = Current_Modbus_Address.ToString();
                DisableConnectedFun();
                ParsInfo.DisableAlarmMode();
                tvwSysPars_AfterSelect(null, null);
                this.Text = UtilityVersion;
                return;
            }
            // Reached after a failed probe or an exception. It leaves the port closed and the
            // device buttons disabled.
            Cursor = Cursors.Default;
            tsplblPortStatus.Text = "COM Port Closed";
            Current_Modbus_Address = 1;
            tsplblMdevAddr.Text = Current_Modbus_Address.ToString();
            DisableConnectedFun();
            COMPort.Close();
        }

        /// <summary>
        /// The port is closed first because SerialPort refuses a PortName change while open.
        /// </summary>
        private void tsp_cobCOM_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (COMPort.IsOpen)
                {
                    COMPort.Close();
                }
                if (tspConnect.Text == rm.GetString("strlblDisconnect"))
                {
                    tspConnect_Click(sender, e); // the port is closed: show it disconnected
                }
                COMPort.PortName = tsp_cobCOM.Text;
                lblCOMNum.Text = COMPort.PortName;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Sends the edited project to the device. It commits the cell being edited and asks for
        /// confirmation. It then converts the tables into the byte arrays and writes the system
        /// block, the phone groups and the alarm messages, in that order.
        /// </summary>
        private void tspDownload_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Upload parameters to the device");
            Boolean flag = true;
            DialogResult dialogResult;
            String strTemp;
            String strTemp2;
            FormLog formLog = new FormLog(this);
            frmSDprogress frmSD = new frmSDprogress(this);
            if (dgvTableColumnIndex >= 0 && dgvTableRowIndex >= 0)
            {
                // Commits a pending grid edit into ParsInfo so it is part of the arrays written
                // below.
                EndCellEdit(dgvTableColumnIndex, dgvTableRowIndex);
            }
            // Connect leaves the address at 1; any other value is treated as not connected.
            if (!COMPort.IsOpen || Current_Modbus_Address != 1)
            {
                strTemp = rm.GetString("strNotConnectToDevice");
                MessageBox.Show(strTemp);
                return;
            }
            Thread.Sleep(100);
            strTemp = rm.GetString("strIsDownLoadParts");
            strTemp2 = rm.GetString("strDownLoadPartsTitle");
            dialogResult = MessageBox.Show(strTemp, strTemp2, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);//表示下載參數到機器
            if (dialogResult == DialogResult.Cancel) return;
            // Lets the dialog close and the status text paint before the long blocking transfer.
            Application.DoEvents();
            Cursor = Cursors.WaitCursor;
            strTemp = rm.GetString("strSetting");
            tsplblCmdStatus.Text = strTemp;
            Refresh();

            //// write Modbus
            tspMainProgress.Visible = true;
            tspMainProgress.Value = 0;
            // Must run before the writes, because the Mdev_Writeto* methods send straight from
            // clsPartsInfo's static arrays.
            ParsInfo.PartsInfo_To_MAddr();

            // &= on Boolean evaluates its right side every time, so later sections are still
            // written after an earlier one fails. flag ends true only if all three succeed.
            flag &= Mdev_WritetoSystem();
            flag &= Mdev_WritetoPGroup();
            flag &= Mdev_WritetoAlarmMsg();
            // The writers advance the bar by 16 + 24 + 40 = 80 steps; it is then set to full.
            tspMainProgress.Value = 100;
            // When the device reports an SD card, frmSDprogress runs modally before the result is
            // shown.
            if (formLog.ModbusSdExist())
            {
                frmSD.ShowDialog();
            }
            if (flag)
            {
                strTemp = rm.GetString("strDownloadSuccess");
                tsplblCmdStatus.Text = strTemp;
                MessageBox.Show(strTemp);
            }
            else
            {
                strTemp = rm.GetString("strDownloadFail");
                tsplblCmdStatus.Text = strTemp;
                MessageBox.Show(strTemp);
            }

            Cursor = Cursors.Default;
            tspMainProgress.Visible = false;
            tspMainProgress.Value = 0;
        }

        /// <summary>
        /// Reads the three device regions into the static arrays, then rebuilds the tables and the
        /// tree from them.
        /// </summary>
        private void tspUpload_Click(object sender, EventArgs e)
        {
            Boolean flag = true;
            DialogResult dialogResult;
            String strTemp;
            if (!COMPort.IsOpen || Current_Modbus_Address != 1)
            {
                strTemp = rm.GetString("strNotConnectToDevice");
                MessageBox.Show(strTemp);
                return;
            }
            Thread.Sleep(100);
            strTemp = rm.GetString("strIsUpLoadParts");
            String strTemp2 = rm.GetString("strUpLoadPartsTitle");
            dialogResult = MessageBox.Show(strTemp, strTemp2, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);//表示從機器上傳參數
            if (dialogResult == DialogResult.Cancel) return;
            Application.DoEvents();
            Cursor = Cursors.WaitCursor;
            strTemp = rm.GetString("strReading");
            tsplblCmdStatus.Text = strTemp;
            Refresh();

            //// read Modbus
            tspMainProgress.Visible = true;
            tspMainProgress.Value = 0;
            // Same chain as the download, so every section is read even after a failure. Reading
            // adds 16 + 22 + 40 = 78 progress steps.
            flag &= Mdev_ReadFromSystem();
            flag &= Mdev_ReadFromPGroup();
            flag &= Mdev_ReadFromAlarmMsg();
            tspMainProgress.Value = 100;
            // Collapses the tree and clears the MouseLeave highlight of the previous selection.
            tvwSysPars.Nodes[0].Collapse();
            if (preSelectNode != null)
            {
                preSelectNode.BackColor = System.Drawing.Color.White;
                preSelectNode.ForeColor = System.Drawing.Color.Black;
            }

            if (flag)
            {
                // Tables are reset to defaults, overwritten from the arrays, and the phone-group
                // nodes rebuilt before the grid is redrawn.
                ParsInfo.DefaultData();
                ParsInfo.MAddr_To_PartsInfo();
                Refresh_PhoneBook();
                tvwSysPars_AfterSelect(null, null);
                strTemp = rm.GetString("strUploadSuccess");
                tsplblCmdStatus.Text = strTemp;
                MessageBox.Show(strTemp);
                tvwSysPars.ExpandAll();
            }
            else
            {
                strTemp = rm.GetString("strUploadFail");
                tsplblCmdStatus.Text = strTemp;
                MessageBox.Show(strTemp);
            }

            Cursor = Cursors.Default;
            tspMainProgress.Visible = false;
            tspMainProgress.Value = 0;
        }

        /// <summary>
        /// Probe using Modbus function 2 (read discrete inputs) for input 3 at unit 1. Returns 1
        /// when the first reply byte is 1, 0 for any other byte, and -1 when the command reports an
        /// error.
        /// </summary>
        private int Mdev_GetIfUtility()
        {
            clsMData tmpMdevData = new clsMData();
            tmpMdevData.maddr = 1;
            tmpMdevData.fcode = 2;
            tmpMdevData.staddr = 3;
            tmpMdevData.adrrlen = 1;
            MdevCmd.SendCmd(ref tmpMdevData);
            if (tmpMdevData.errcode == 0)
            {
                if (tmpMdevData.bdata[0] != 1)//Not Support Utility
                {
                    return 0;//not Utility
                }
                else
                {
                    return 1;//Utility
                }
            }
            else
            {
                return -1;//read Utility error
            }
        }

        /// <summary>
        /// Function 3 reads holding register 199 at unit 1. The register's second byte is copied
        /// out before the error check, so bAddr is set even on failure.
        /// </summary>
        private Boolean Mdev_GetMAddr(out byte bAddr)
        {
            clsMData tmpMdevData = new clsMData();
            tmpMdevData.maddr = 1;
            tmpMdevData.fcode = 3;
            tmpMdevData.staddr = 199;
            tmpMdevData.adrrlen = 1;
            MdevCmd.SendCmd(ref tmpMdevData);
            bAddr = tmpMdevData.bdata[1];
            if (tmpMdevData.errcode == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Function 5 (write single coil) to the current address. Modbus encodes ON as 0xFF00 and
        /// OFF as 0x0000, and any text other than "ON" counts as OFF. Returns false when the
        /// command reports an error.
        /// </summary>
        public Boolean Mdev_WritetoDO(UInt16 bAddr, String strState)
        {
            clsMData tmpMdevData = new clsMData();
            tmpMdevData.maddr = GetMdevAddress();
            tmpMdevData.fcode = 5;
            tmpMdevData.staddr = bAddr;
            tmpMdevData.adrrlen = 1;
            tmpMdevData.wdata = (UInt16)((strState == "ON") ? 0xFF00 : 0x0000);
            MdevCmd.SendCmd(ref tmpMdevData);
            if (tmpMdevData.errcode == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Writes 383 system registers from bSystem with function 16 (write multiple registers),
        /// sending at most 123 registers per request, that function's limit.
        /// </summary>
        private Boolean Mdev_WritetoSystem()
        {
            clsMData tmpMdevData = new clsMData();
            ushort blocksize = 123;
            int datalen = 383;
            int dataidx = 0;
            Boolean flag = true;

            tmpMdevData.maddr = GetMdevAddress();
            tmpMdevData.fcode = 16;
            int i;
            // When system row 3 says Level Trigger, the word for each alarm channel is zeroed
            // before sending. Channel i uses register 256 + i, that is bytes (256 + i) * 2 and the
            // next (i = 3 gives bytes 518 and 519); the last channel uses bytes 418 and 419.
            int iIfLevelTrigger = (ParsInfo.GetGridData(clsPartsInfo.TreeName_SYSTEM, 0, 1, 3) == "Level Trigger") ? 0 : 1;
            switch (iIfLevelTrigger)
            {
                case 0:
                    for (i = 0; i < clsPartsInfo.iAlarmChannel_Max; i++)
                    {
                        //channel setting = 0
                        if (i == clsPartsInfo.iAlarmChannel_Max - 1)//last channel
                        {
                            clsPartsInfo.bSystem[418] = 0x00;//i = 127, uiChannel_menuCfgchl 
                            clsPartsInfo.bSystem[419] = 0x00;
                        }
                        else
                        {
                            clsPartsInfo.bSystem[(256 + i) * 2] = 0x00;//i = 0~126
                            clsPartsInfo.bSystem[(256 + i) * 2 + 1] = 0x00;
                        }
                    }
                    break;
                case 1:
                    break;
            }
            // Blocks start at register 123 * dataidx. The 383 registers go out as 123, 123, 123
            // and 14 from registers 0, 123, 246 and 369, each taken from byte staddr * 2 because a
            // register is two bytes.
            while (datalen > 0)//123
            {
                tmpMdevData.staddr = (UInt16)(blocksize * dataidx);
                tmpMdevData.adrrlen = (UInt16)((datalen >= blocksize) ? blocksize : datalen);
                tmpMdevData.bcount = (UInt16)(tmpMdevData.adrrlen * 2);
                Array.Copy(clsPartsInfo.bSystem, tmpMdevData.staddr * 2, tmpMdevData.bdata, 0, tmpMdevData.bcount);
                MdevCmd.SendCmd(ref tmpMdevData);
                if (tmpMdevData.errcode != 0)
                {
                    Console.WriteLine("-----MdevData.errcode-----");
                    Console.WriteLine(tmpMdevData.errcode);
                    return false;
                }
                dataidx++;
                datalen -= blocksize;
                // Four blocks at 4 each give 16 progress steps.
                tspMainProgress.Value += 4;
                // Keeps the window painting between the blocking requests, which are paced 110 ms
                // apart.
                Application.DoEvents();
                Thread.Sleep(110);
            }
            // After the blocks, coil 209 is switched on, and this write alone sets the result.
            flag = Mdev_WritetoDO(209, "ON");
            Thread.Sleep(100);
            return flag;
        }

        /// <summary>
        /// Writes two phone-book areas with function 16. Area i starts at register 30000 + i *
        /// 2048, and its 1360 registers come from bPhoneBook at the matching register offset i *
        /// 2048.
        /// </summary>
        private Boolean Mdev_WritetoPGroup()
        {
            clsMData tmpMdevData = new clsMData();
            ushort blocksize = 123;
            int datalen = 1360;
            int dataidx = 0;
            int bufferidx = 0;
            Boolean flag = true;

            tmpMdevData.maddr = GetMdevAddress();
            tmpMdevData.fcode = 16;
            for (int i = 0; i < 2; i++)
            {
                datalen = 1360;
                dataidx = 0;
                // 1360 registers go out as eleven blocks of 123 and one of 7. For example, i = 1
                // and dataidx = 2 sends from register 32294, taken from byte 4588.
                while (datalen > 0)
                {
                    tmpMdevData.staddr = (ushort)(30000 + i * 2048 + blocksize * dataidx);
                    tmpMdevData.adrrlen = (ushort)((datalen >= blocksize) ? blocksize : datalen);//123 or left b4_MB
                    tmpMdevData.bcount = (ushort)(tmpMdevData.adrrlen * 2);//123or left
                    bufferidx = (i * 2048 + blocksize * dataidx) * 2;
                    Array.Copy(clsPartsInfo.bPhoneBook, bufferidx, tmpMdevData.bdata, 0, tmpMdevData.bcount);
                    MdevCmd.SendCmd(ref tmpMdevData);
                    if (tmpMdevData.errcode != 0)
                    {
                        return false;
                    }
                    dataidx++;
                    datalen -= blocksize;
                    // Twelve blocks per area over two areas give 24 progress steps.
                    tspMainProgress.Value += 1;
                    Application.DoEvents();
                    Thread.Sleep(110);
                }
                // Coil 209 is switched on after each area, and a failure there ends the whole
                // write.
                flag = Mdev_WritetoDO(209, "ON");
                if (!flag)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>
        /// Same scheme for eight alarm-message areas: area i sits at register 10000 + i * 2048 with
        /// 1728 registers, taken from bAlarmMessage at byte (i * 2048 + offset) * 2.
        /// </summary>
        private Boolean Mdev_WritetoAlarmMsg()
        {
            clsMData tmpMdevData = new clsMData();
            UInt16 blocksize = 123;
            int datalen = 1728;
            int dataidx = 0;
            int bufferidx = 0;
            Boolean flag = true;

            tmpMdevData.maddr = GetMdevAddress();
            tmpMdevData.fcode = 16;
            for (int i = 0; i < 8; i++)
            {
                datalen = 1728;
                dataidx = 0;
                // 1728 registers go out as fourteen blocks of 123 and one of 6.
                while (datalen > 0)
                {
                    tmpMdevData.staddr = (ushort)(10000 + i * 2048 + blocksize * dataidx);
                    tmpMdevData.adrrlen = (UInt16)((datalen >= blocksize) ? blocksize : datalen);//blocksize 123 or left b4_MB
                    tmpMdevData.bcount = (UInt16)(tmpMdevData.adrrlen * 2);//123 or left
                    bufferidx = (i * 2048 + blocksize * dataidx) * 2;
                    Array.Copy(clsPartsInfo.bAlarmMessage, bufferidx, tmpMdevData.bdata, 0, tmpMdevData.bcount);
                    MdevCmd.SendCmd(ref tmpMdevData);
                    if (tmpMdevData.errcode != 0)
                    {
                        return false;
                    }
                    dataidx++;
                    datalen -= blocksize;
                    // dataidx is already incremented here, so the bar advances after blocks 1, 4,
                    // 7, 10 and 13: five steps per area, 40 in all.
                    if ((dataidx % 3) == 1)
                    {
                        tspMainProgress.Value += 1;
                    }
                    Application.DoEvents();
                    Thread.Sleep(110);
                }
                flag = Mdev_WritetoDO(209, "ON");
                if (!flag)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>
        /// Reads the system registers with function 3 (read holding registers) in blocks of up to
        /// 125, that function's limit. The sizes are 125, 125, 125 and 8, from registers 0, 125,
        /// 250 and 375.
        /// </summary>
        private Boolean Mdev_ReadFromSystem()
        {
            clsMData tmpMdevData = new clsMData();
            ushort blocksize = 125;
            int datalen = 383;
            int dataidx = 0;

            Console.WriteLine("== System data ==");
            tmpMdevData.maddr = GetMdevAddress();
            tmpMdevData.fcode = 3;
            while (datalen > 0)
            {
                tmpMdevData.staddr = (ushort)(blocksize * dataidx);
                tmpMdevData.adrrlen = (ushort)((datalen >= blocksize) ? blocksize : datalen);
                MdevCmd.SendCmd(ref tmpMdevData);
                if (tmpMdevData.errcode != 0)
                {
                    return false;
                }
                // Copies the reply's bcount bytes into bSystem at byte staddr * 2, the same place
                // the writer sends from.
                Array.Copy(tmpMdevData.bdata, 0, clsPartsInfo.bSystem, tmpMdevData.staddr * 2, tmpMdevData.bcount);
                dataidx++;
                datalen -= blocksize;
                tspMainProgress.Value += 4;
                Application.DoEvents();
                Thread.Sleep(110);
            }
            Thread.Sleep(200);
            return true;
        }

        /// <summary>
        /// Reads both phone-book areas back: 1360 registers each from 30000 + i * 2048, as ten
        /// blocks of 125 and one of 110, into bPhoneBook at the writer's offsets. Progress advances
        /// 22 steps in all.
        /// </summary>
        private Boolean Mdev_ReadFromPGroup()
        {
            clsMData tmpMdevData = new clsMData();
            ushort blocksize = 125;
            int datalen = 1360;
            int dataidx = 0;
            int bufferidx = 0;

            Console.WriteLine("== Group phone ==");
            tmpMdevData.maddr = GetMdevAddress();
            Console.WriteLine(tmpMdevData.maddr);
            tmpMdevData.fcode = 3;
            for (int i = 0; i < 2; i++)
            {
                datalen = 1360;
                dataidx = 0;
                while (datalen > 0)
                {
                    tmpMdevData.staddr = (ushort)(30000 + i * 2048 + blocksize * dataidx);
                    tmpMdevData.adrrlen = (ushort)((datalen >= blocksize) ? blocksize : datalen);
                    MdevCmd.SendCmd(ref tmpMdevData);
                    if (tmpMdevData.errcode != 0)
                    {
                        return false;
                    }
                    bufferidx = (i * 2048 + blocksize * dataidx) * 2;
                    Array.Copy(tmpMdevData.bdata, 0, clsPartsInfo.bPhoneBook, bufferidx, tmpMdevData.bcount);
                    dataidx++;
                    datalen -= blocksize;
                    tspMainProgress.Value += 1;
                    Application.DoEvents();
                    Thread.Sleep(110);

                }
                Thread.Sleep(200);
            }
            return true;
        }

        /// <summary>
        /// Reads the eight alarm-message areas, 1728 registers each from 10000 + i * 2048, as
        /// thirteen blocks of 125 and one of 103. Progress advances on blocks 1, 4, 7, 10 and 13,
        /// five steps per area.
        /// </summary>
        private Boolean Mdev_ReadFromAlarmMsg()
        {
            clsMData tmpMdevData = new clsMData();
            ushort blocksize = 125;
            int datalen = 1728;
            int dataidx = 0;
            int bufferidx = 0;

            tmpMdevData.maddr = GetMdevAddress();
            tmpMdevData.fcode = 3;
            Console.WriteLine("== SMS Data ==");
            for (int i = 0; i < 8; i++)
            {
                datalen = 1728;
                dataidx = 0;
                while (datalen > 0)
                {
                    tmpMdevData.staddr = (ushort)(10000 + i * 2048 + blocksize * dataidx);
                    tmpMdevData.adrrlen = (ushort)((datalen >= blocksize) ? blocksize : datalen);
                    MdevCmd.SendCmd(ref tmpMdevData);
                    if (tmpMdevData.errcode != 0)
                    {
                        return false;
                    }
                    bufferidx = (i * 2048 + blocksize * dataidx) * 2;
                    Array.Copy(tmpMdevData.bdata, 0, clsPartsInfo.bAlarmMessage, bufferidx, tmpMdevData.bcount);
                    dataidx++;
                    datalen -= blocksize;
                    if ((dataidx % 3) == 1)
                    {
                        tspMainProgress.Value += 1;
                    }
                    Application.DoEvents();
                    Thread.Sleep(110);
                }
                Thread.Sleep(300);
            }
            return true;
        }

        /// <summary>
        /// Public accessors for the static address; every request built in this class takes its
        /// unit address from GetMdevAddress.
        /// </summary>
        public byte GetMdevAddress()
        {
            return Current_Modbus_Address;
        }

        public void WriteMdevAddress(byte MAddr)
        {
            Current_Modbus_Address = MAddr;
        }

        /// <summary>
        /// Returns the system table's value at row 1 as a byte. Convert.ToUInt16 throws on empty or
        /// non-numeric text, and the cast keeps only the low 8 bits, so 300 becomes 44.
        /// </summary>
        public Byte GetPrjPartsMAddr()
        {
            return (byte)Convert.ToUInt16(ParsInfo.GetGridData(clsPartsInfo.TreeName_SYSTEM, 0, 1, 1));
        }

        #region==Treeview==

        /// <summary>
        /// A TreeView hides its selection when it loses focus by default, so the selected node is
        /// painted blue by hand and remembered for AfterSelect to repaint.
        /// </summary>
        private void tvwSysPars_MouseLeave(object sender, EventArgs e)
        {
            if (tvwSysPars.SelectedNode != null)
            {
                tvwSysPars.SelectedNode.BackColor = System.Drawing.Color.Blue;
                tvwSysPars.SelectedNode.ForeColor = System.Drawing.Color.White;
                preSelectNode = tvwSysPars.SelectedNode;
            }
        }

        /// <summary>
        /// Renders the selected node's table into the grid. The node's level and Name pick System,
        /// COM1, a phone group or an alarm channel. Any other node leaves the loop count at 0 and
        /// the grid empty, and SelectedNode_Type and SelectedNode_Index keep their previous values.
        /// </summary>
        private void tvwSysPars_AfterSelect(object sender, TreeViewEventArgs e)
        {
            int i, j;
            int TableLoops = 0;
            if (tvwSysPars.SelectedNode != null)
            {
                if (preSelectNode != null)
                {
                    preSelectNode.BackColor = System.Drawing.Color.White;
                    preSelectNode.ForeColor = System.Drawing.Color.Black;
                }
                // The new-row option is on only while rows are added and is turned off after
                // filling, leaving no blank row for the user.
                dgvParsTable.AllowUserToAddRows = true;
                dgvParsTable.Rows.Clear();

                if (tvwSysPars.SelectedNode.Level == 1 && tvwSysPars.SelectedNode.Name == "System")
                {
                    label1.Text = "System";
                    TableLoops = clsPartsInfo.iSystemLen;
                    SelectedNode_Type = clsPartsInfo.TreeName_SYSTEM;
                    SelectedNode_Index = 0;
                }
                else if (tvwSysPars.SelectedNode.Level == 1 && tvwSysPars.SelectedNode.Name == "COM1")
                {
                    label1.Text = "COM1";
                    TableLoops = clsPartsInfo.iCOM1Len;
                    SelectedNode_Type = clsPartsInfo.TreeName_COM1;
                    SelectedNode_Index = tvwSysPars.SelectedNode.Index; //Ex < Level 1 =Type COM1 ; Index=0>
                }
                else if (tvwSysPars.SelectedNode.Level == 2 && tvwSysPars.SelectedNode.Parent.Name == "PBook")
                { 
                    TableLoops = clsPartsInfo.iPhoneBookLen;
                    SelectedNode_Type = clsPartsInfo.TreeName_PBOOK;
                    SelectedNode_Index = tvwSysPars.SelectedNode.Index;
                }
                else if (tvwSysPars.SelectedNode.Level == 2 && tvwSysPars.SelectedNode.Parent.Name == "AlarmSms")
                {
                    TableLoops = clsPartsInfo.iAlarmMsgLen;
                    SelectedNode_Type = clsPartsInfo.TreeName_ALARMMSG;
                    SelectedNode_Index = tvwSysPars.SelectedNode.Index;
                }

                /****************************
                    Item in Alarm Message must be "0" in level trigger. 
                ****************************/
                int iIfLevelTrigger = (ParsInfo.GetGridData(clsPartsInfo.TreeName_SYSTEM, 0, 1, 3) == "Level Trigger") ? 0 : 1;
                // In level-trigger mode, row 5 of alarm channel SelectedNode_Index gets value "0"
                // and field 3 "0", which the render below treats as read-only. In edge mode that
                // row becomes editable again when field 3 of system row 3 is "1" and the device
                // kind is not 5.
                switch (iIfLevelTrigger)
                {
                    case 0: 
                        ParsInfo.SetGridData(clsPartsInfo.TreeName_ALARMMSG, SelectedNode_Index, 1, 5, "0");
                        ParsInfo.SetGridData(clsPartsInfo.TreeName_ALARMMSG, SelectedNode_Index, 3, 5, "0");
                        break;
                    case 1:
                        if (ParsInfo.GetGridData(clsPartsInfo.TreeName_SYSTEM, 0, 3, 3) == "1" && ModuleName != 5)
                        { 
                            ParsInfo.SetGridData(clsPartsInfo.TreeName_ALARMMSG, SelectedNode_Index, 3, 5, "1");
                        }
                        break;
                }

                /****************************
                    Input the data and which Row need to be READ ONLY
                ****************************/
                dgchkCount = 0;
                // Field 8 "0" hides a row, and field 3 "0" makes the value cell read-only with a
                // grey name cell. Columns 0 to 2 show fields 0 to 2. Field 4 "chk" turns the value
                // cell into a check box, ticked when the stored text is "True".
                for (i = 0; i < TableLoops; i++)
                {
                    if (ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, 8, i) != "0")
                    {
                        dgvParsTable.Rows.Add();
                        if (ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, 3, i) == "0")
                        {
                            dgvParsTable[1, i].ReadOnly = true;
                            dgvParsTable[0, i].Style.BackColor = Color.Gainsboro;
                        }
                        else
                        {
                            dgvParsTable[1, i].ReadOnly = false;
                            dgvParsTable[0, i].Style.BackColor = Color.White;
                        }
                        for (j = 0; j < 3; j++)
                        {
                            dgvParsTable[j, i].Value = ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, j, i);
                            if (j == 1 && ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, 4, i) == "chk")
                            {
                                dgchkParts = new DataGridViewCheckBoxCell();
                                dgchkParts.Value = (dgvParsTable[j, i].Value.ToString() == "True") ? true : false;
                                SetCell(j, i, dgchkParts);
                                dgchkCount++;
                            }
                        }
                    }
                }
                dgvParsTable.AllowUserToAddRows = false;
            }
        }

        /// <summary>
        /// Right-click selects the node under the pointer, which raises AfterSelect, and chooses
        /// the context menu. The phone-book node gets Add only, enabled below iPhoneGroup_Max
        /// groups. A group gets Add (same limit) and Delete; any other node gets no menu.
        /// </summary>
        private void tvwSysPars_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                tvwSysPars.SelectedNode = tvwSysPars.GetNodeAt(e.X, e.Y);
                if (tvwSysPars.SelectedNode == null)
                {
                    return;
                }
                if (tvwSysPars.SelectedNode.Level == 1 && tvwSysPars.SelectedNode.Name == "PBook")//Phone Book Group
                {
                    if (tvwSysPars.SelectedNode.Nodes.Count < clsPartsInfo.iPhoneGroup_Max)
                    {
                        cmeuGroup.Items[0].Enabled = true;
                    }
                    else
                    {
                        cmeuGroup.Items[0].Enabled = false;
                    }
                    cmeuGroup.Items[1].Enabled = false;
                    tvwSysPars.ContextMenuStrip = cmeuGroup;
                }
                else if (tvwSysPars.SelectedNode.Level == 2 && tvwSysPars.SelectedNode.Parent.Name == "PBook")
                {
                    if (tvwSysPars.SelectedNode.Parent.Nodes.Count < clsPartsInfo.iPhoneGroup_Max)
                    {
                        cmeuGroup.Items[0].Enabled = true;
                    }
                    else
                    {
                        cmeuGroup.Items[0].Enabled = false;
                    }
                    cmeuGroup.Items[1].Enabled = true;
                    tvwSysPars.ContextMenuStrip = cmeuGroup;
                }
                else
                {
                    tvwSysPars.ContextMenuStrip = null;
                }
            }
        }
        #endregion
        #region "Phone Book"
        /// <summary>
        /// Returns the first of group0 to group31 not used by the children of the selected node
        /// (level 1) or of its parent. For example, with group0 and group2 present it returns
        /// group1; when all 32 are taken the loop ends on group31.
        /// </summary>
        private String getDeafaultGroupName()
        {
            int j = 0;
            int i = 0;
            int iLen;
            TreeNode tmpNode;
            String name = "group";
            if (tvwSysPars.SelectedNode.Level == 1)
            {
                iLen = tvwSysPars.SelectedNode.Nodes.Count;
            }
            else
            {
                iLen = tvwSysPars.SelectedNode.Parent.Nodes.Count;
            }
            for (j = 0; j < 32; j++)
            {
                name = "group" + j;
                for (i = 0; i < iLen; i++)
                {
                    if (tvwSysPars.SelectedNode.Level == 1)
                    {
                        tmpNode = tvwSysPars.SelectedNode.Nodes[i];
                    }
                    else
                    {
                        tmpNode = tvwSysPars.SelectedNode.Parent.Nodes[i];
                    }
                    if (tmpNode.Text == name)
                    {
                        break;
                    }
                }
                if (i == iLen)
                {
                    break;
                }
            }
            return name;
        }

        /// <summary>
        /// Starts group iIndex with the name in row 0 and empty text in every other row.
        /// </summary>
        private void defaultContexofGroup(String strName, int iIndex)
        {
            ParsInfo.SetGridData(clsPartsInfo.TreeName_PBOOK, iIndex, 1, 0, strName);
            for (int i = 1; i < clsPartsInfo.iPhoneBookLen; i++)
            {
                ParsInfo.SetGridData(clsPartsInfo.TreeName_PBOOK, iIndex, 1, i, "");
            }
        }

        /// <summary>
        /// Handles the group menu. Add appends a group at index equal to the current count, seeds
        /// its data and registers it in the alarm messages. Delete shifts each later group's data
        /// down one slot, clears the freed last slot, removes the node, and passes the deleted
        /// index and new count to the alarm messages.
        /// </summary>
        private void cmeuGroup_MouseClick(object sender, MouseEventArgs e)
        {
            String strGroupName;
            int iPbookGroupLen;
            TreeNode node;

            ToolStripItem item = cmeuGroup.GetItemAt(e.X, e.Y);
            if (item == null || tvwSysPars.SelectedNode == null)
            {
                return;
            }
            if (tvwSysPars.SelectedNode.Level == 1)
            {
                node = tvwSysPars.SelectedNode;
            }
            else
            {
                node = tvwSysPars.SelectedNode.Parent;
            }
            iPbookGroupLen = node.Nodes.Count;
            if (item.Name == "tsmiAddGroup")
            {//add group
                if (iPbookGroupLen < clsPartsInfo.iPhoneGroup_Max)
                {
                    strGroupName = getDeafaultGroupName();
                    defaultContexofGroup(strGroupName, iPbookGroupLen);
                    ParsInfo.Add_GroupInAlarmMsg(strGroupName, iPbookGroupLen);
                    node.Nodes.Add(strGroupName);
                    node.Expand();
                }
            }
            else if (item.Name == "tsmiDelGroup")
            {//delete group
                int i;
                int iDelGroup = tvwSysPars.SelectedNode.Index;
                // For example, with four groups, deleting index 1 moves 2 to 1 and 3 to 2, then
                // slot 3 is cleared. Deleting the last or only group needs no shifting.
                if (iPbookGroupLen != 1 && (iDelGroup + 1) != iPbookGroupLen)
                {
                    for (i = iDelGroup; i < (iPbookGroupLen - 1); i++)
                    {
                        ParsInfo.MovePhoneBookData(i, i + 1);
                    }
                }
                ParsInfo.ClearPhoneBookData(iPbookGroupLen - 1);
                tvwSysPars.SelectedNode.Remove();
                // node.Nodes.Count is read after Remove, so it is already the reduced count.
                ParsInfo.Del_GroupInAlarmMsg(iDelGroup, node.Nodes.Count);
            }
        }
        #endregion

        /// <summary>
        /// On an alarm channel's value column, row pGroupInAlarmMsg_row acts as a select-all box
        /// for the group rows after it. Ticking it ticks them all and clearing it clears them all,
        /// and clearing any single group clears the box. EditedFormattedValue includes the state
        /// still being edited, which Value may not hold yet.
        /// </summary>
        private void dgvParsTable_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            int i;
            if (tvwSysPars.SelectedNode != null && tvwSysPars.SelectedNode.Level == 2 && tvwSysPars.SelectedNode.Parent.Name == "AlarmSms" &&
                e.ColumnIndex == 1 && e.RowIndex >= clsPartsInfo.pGroupInAlarmMsg_row)
            {
                dgvParsTable[e.ColumnIndex, 0].Selected = true;//Delete blue home line
                dgvParsTable[e.ColumnIndex, e.RowIndex].Selected = true;
                if (e.RowIndex == clsPartsInfo.pGroupInAlarmMsg_row)
                {
                    if (dgvParsTable[e.ColumnIndex, e.RowIndex].EditedFormattedValue.ToString() == "True")
                    {
                        for (i = clsPartsInfo.pGroupInAlarmMsg_row + 1; i < dgvParsTable.Rows.Count; i++)
                        {
                            dgvParsTable[e.ColumnIndex, i].Value = true;
                            ParsInfo.SetGridData(clsPartsInfo.TreeName_ALARMMSG, tvwSysPars.SelectedNode.Index, 1, i, "True");
                        }
                    }
                    else
                    {
                        for (i = clsPartsInfo.pGroupInAlarmMsg_row + 1; i < dgvParsTable.Rows.Count; i++)
                        {
                            dgvParsTable[e.ColumnIndex, i].Value = false;
                            ParsInfo.SetGridData(clsPartsInfo.TreeName_ALARMMSG, tvwSysPars.SelectedNode.Index, 1, i, "False");
                        }
                    }
                }
                else
                {
                    if (dgvParsTable[e.ColumnIndex, e.RowIndex].EditedFormattedValue.ToString() == "False")
                    {
                        dgvParsTable[e.ColumnIndex, clsPartsInfo.pGroupInAlarmMsg_row].Value = false;
                        ParsInfo.SetGridData(clsPartsInfo.TreeName_ALARMMSG, tvwSysPars.SelectedNode.Index, 1, clsPartsInfo.pGroupInAlarmMsg_row, "False");
                    }
                }
            }
        }

        private void dgvParsTable_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            EndCellEdit(e.ColumnIndex, e.RowIndex);
        }

        /// <summary>
        /// Records the cell for tspDownload_Click's commit, then prepares its editor.
        /// </summary>
        private void dgvParsTable_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            dgvTableColumnIndex = e.ColumnIndex;
            dgvTableRowIndex = e.RowIndex;
            StartCellEdit(e.ColumnIndex, e.RowIndex);
        }

        /// <summary>
        /// Prepares the value cell for editing. Read-only rows only show a notice and return. Rows
        /// with field 4 "cob" get a fresh combo cell listing the choices named by field 5, preset
        /// with the stored text; any other field-5 kind gives an empty list.
        /// </summary>
        private void StartCellEdit(int ColumnIndex, int RowIndex)
        {
            FormLog formLog = new FormLog(this);
            if (tvwSysPars.SelectedNode != null && ColumnIndex == 1)
            {
                if (ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, 3, RowIndex) == "0")
                {
                    if (SelectedNode_Index > 13 && SelectedNode_Index < clsPartsInfo.iAlarmChannel_Max)//Read Only for SDCardNoExist, SimPINDisable-4, SimPINDisable-5
                    {
                        MessageBox.Show("Read Only,Please make sure the SD card is inserted.");
                    }
                    if (ModuleName == 5 && RowIndex == 4)//Read Only for GTP5
                    {
                        MessageBox.Show("This device does not support voice");
                    }
                    return;
                }
                if (ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, 4, RowIndex) == "cob")
                {
                    dgcobParts = new DataGridViewComboBoxCell();
                    strItem = new List<String>();
                    String strValue = ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, 1, RowIndex);
                    SetCell(ColumnIndex, RowIndex, dgcobParts);

                    if (ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, 5, RowIndex) == "pty")
                    {
                        strItem.Add("none");
                        strItem.Add("odd");
                        strItem.Add("even");
                    }
                    else if (ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, 5, RowIndex) == "bdr")
                    {
                        strItem.Add("2400");
                        strItem.Add("4800");
                        strItem.Add("9600");
                        strItem.Add("19200");
                        strItem.Add("38400");
                        strItem.Add("57600");
                        strItem.Add("115200");
                    }
                    else if (ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, 5, RowIndex) == "enb")
                    {
                        strItem.Add("Enable");
                        strItem.Add("Disable");
                    }
                    else if (ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, 5, RowIndex) == "amode")
                    {
                        strItem.Add("Level Trigger");
                        strItem.Add("Edge Trigger");
                    }
                    dgcobParts.Items.AddRange(strItem.ToArray());
                    dgcobParts.Value = strValue;
                    if (dgvParsTable.CurrentCell != dgcobParts)//Mono keeps the replaced cell as the current cell
                    {
                        // Setting CurrentCell raises CellEnter again. Unhooking the handler around
                        // the assignment stops it from rebuilding the combo in a loop.
                        dgvParsTable.CellEnter -= dgvParsTable_CellEnter;
                        dgvParsTable.CurrentCell = dgcobParts;
                        dgvParsTable.CellEnter += dgvParsTable_CellEnter;
                    }
                }
            }
        }

        /// <summary>
        /// Puts the cell at the given position. If the row then has more cells than columns, the
        /// old cell sits just after the new one and is removed; for example, with three columns and
        /// value column 1, the row has four cells and index 2 is dropped.
        /// </summary>
        private void SetCell(int ColumnIndex, int RowIndex, DataGridViewCell cell)
        {
            dgvParsTable[ColumnIndex, RowIndex] = cell;
            if (dgvParsTable.Rows[RowIndex].Cells.Count > dgvParsTable.ColumnCount)//Mono inserts the cell instead of replacing it
            {
                dgvParsTable.Rows[RowIndex].Cells.RemoveAt(ColumnIndex + 1);
            }
        }

        /// <summary>
        /// Commits the edited value cell into ParsInfo. Field 4 gives the kind, and fields 6 and 7
        /// give the max and min, which Convert.ToInt32 needs as integer text for every row reaching
        /// here (empty text throws). The value is read before any cell swap.
        /// </summary>
        private void EndCellEdit(int ColumnIndex, int RowIndex)
        {
            if (tvwSysPars.SelectedNode != null && ColumnIndex == 1)
            {
                String strType = ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, 4, RowIndex);
                int iMax = Convert.ToInt32(ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, 6, RowIndex));
                int iMin = Convert.ToInt32(ParsInfo.GetGridData(SelectedNode_Type, SelectedNode_Index, 7, RowIndex));
                int i = 0;
                String strValue = "";

                if (dgvParsTable.CurrentCell.Value == null)
                {
                    strValue = "";
                }
                else
                {
                    strValue = dgvParsTable.CurrentCell.EditedFormattedValue.ToString();
                }

                if (strType == "cob")
                {
                    // The combo is replaced by a plain text cell so the row shows text again once
                    // editing ends.
                    SetCell(ColumnIndex, RowIndex, new DataGridViewTextBoxCell());
                    dgvParsTable[ColumnIndex, RowIndex].Value = dgcobParts.Value;
                }
                else if (strType == "txt")
                {
                    // Text rows with a positive minimum cannot stay empty, so they get a free
                    // group name. Longer text is cut to the maximum; for example, a max of 16
                    // keeps the first 16 characters.
                    if (iMin > 0 && strValue == "")
                    {
                        strValue = getDeafaultGroupName();
                    }
                    if (strValue.Length > iMax)
                    {
                        strValue = strValue.Substring(0, iMax);
                    }
                }
                else if (strType == "num")
                {
                    // Non-numbers and out-of-range numbers fall back to the minimum; for example,
                    // with min 1 and max 10, both "abc" and "11" store "1".
                    if (!Int32.TryParse(strValue, out i) || i > iMax || i < iMin)
                    {
                        strValue = iMin.ToString();
                    }
                }
                // The cleaned text replaces what the cell shows and is stored as the row's value.
                dgvParsTable[ColumnIndex, RowIndex].Value = strValue;
                ParsInfo.SetGridData(SelectedNode_Type, SelectedNode_Index, 1, RowIndex, strValue);
                // Row 0 of a phone group is its name, so the tree node is renamed and the name is
                // passed to the alarm-message group list.
                if (tvwSysPars.SelectedNode.Level != 0 && tvwSysPars.SelectedNode.Parent.Nodes != null &&
                    tvwSysPars.SelectedNode.Parent.Name == "PBook" && RowIndex == 0)
                {
                    tvwSysPars.SelectedNode.Text = ParsInfo.GetGridData(clsPartsInfo.TreeName_PBOOK, SelectedNode_Index, 1, RowIndex);
                    ParsInfo.Add_GroupInAlarmMsg(tvwSysPars.SelectedNode.Text, SelectedNode_Index);//Group name config from PBook and send to AlarmMsg name
                }
            }
        }

        /// <summary>
        /// Device-dependent buttons: connect enables them, while disconnect and a failed connect
        /// disable them.
        /// </summary>
        private void EnableConnectedFun()
        {
            tspDownload.Enabled = true;
            tspUpload.Enabled = true;
            tsp_btnSystem.Enabled = true;
            Learn_btn.Enabled = true;
        }

        private void DisableConnectedFun()
        {
            tspDownload.Enabled = false;
            tspUpload.Enabled = false;
            tsp_btnSystem.Enabled = false;
            Learn_btn.Enabled = false;
        }

        /// <summary>
        /// Save and Save As are enabled once a project file is open or has been saved as.
        /// </summary>
        private void EnableSave()
        {
            prjSave.Enabled = true;
            prjSaveAs.Enabled = true;
        }

        /// <summary>
        /// Creates a project file, using the open dialog with CheckFileExists off as the picker. An
        /// existing file is truncated by FileMode.Create after confirmation; a new one is made with
        /// CreateNew. The stream stays open for later saves, the phone-book tree is emptied and the
        /// tables reset to defaults.
        /// </summary>
        private void prjNew_Click(object sender, EventArgs e)
        {
            ofdOpenPrj.CheckFileExists = false;
            ofdOpenPrj.Filter = "Paramater file(*.prj)|*.prj";
            ofdOpenPrj.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            if (ofdOpenPrj.ShowDialog() == DialogResult.OK)
            {
                String strTemp;
                String strTemp2;
                if (System.IO.File.Exists(ofdOpenPrj.FileName))
                {
                    strTemp = rm.GetString("strNewProjectTitle");
                    strTemp2 = rm.GetString("strNewProjectMsg");
                    DialogResult dialogResult = MessageBox.Show(strTemp2, strTemp, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Cancel) return;

                    if (CurrentPrjFStream != null) CurrentPrjFStream.Close();
                    CurrentPrjFStream = File.Open(ofdOpenPrj.FileName, FileMode.Create);
                }
                else
                {
                    if (CurrentPrjFStream != null) CurrentPrjFStream.Close();
                    CurrentPrjFStream = File.Open(ofdOpenPrj.FileName, FileMode.CreateNew);
                }
                // Keeps the text after the last backslash; for example, dir\a.prj gives a.prj.
                CurrentPrjName = ofdOpenPrj.FileName.Substring(ofdOpenPrj.FileName.LastIndexOf("\\") + 1);
                tvwSysPars.Nodes[0].Text = "Project(" + CurrentPrjName + ")";
                tvwSysPars.SelectedNode = tvwSysPars.Nodes[0];
                tvwSysPars.ExpandAll();
                tvwSysPars.Nodes[0].Nodes["PBook"].Nodes.Clear();
                ParsInfo.DefaultData();
            }
        }

        /// <summary>
        /// Opens a project. File.Open with only a mode opens for reading and writing, so Save can
        /// reuse this stream. The file is read as the system, phone-book and alarm-message arrays
        /// back to back, the same order Save writes them.
        /// </summary>
        private void prjOpen_Click(object sender, EventArgs e)
        {
            ofdOpenPrj.CheckFileExists = true;
            ofdOpenPrj.Filter = "Paramater file(*.prj)|*.prj";
            ofdOpenPrj.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            if (ofdOpenPrj.ShowDialog() == DialogResult.OK)
            {
                if (CurrentPrjFStream != null && CurrentPrjFStream.CanRead)
                {
                    CurrentPrjFStream.Close();
                }
                CurrentPrjFStream = File.Open(ofdOpenPrj.FileName, FileMode.Open);
            }
            else
            {
                return;
            }
            CurrentPrjName = ofdOpenPrj.FileName.Substring(ofdOpenPrj.FileName.LastIndexOf("\\") + 1);
            // Bytes a short file does not supply keep the values Clear_ModbusArray left in the
            // arrays.
            clsPartsInfo.Clear_ModbusArray();
            CurrentPrjFStream.Read(clsPartsInfo.bSystem, 0, clsPartsInfo.bSystem.Length);
            CurrentPrjFStream.Read(clsPartsInfo.bPhoneBook, 0, clsPartsInfo.bPhoneBook.Length);
            CurrentPrjFStream.Read(clsPartsInfo.bAlarmMessage, 0, clsPartsInfo.bAlarmMessage.Length);
            // Defaults are set first, the arrays are decoded over them, and then the phone-group
            // nodes are rebuilt.
            ParsInfo.DefaultData();
            ParsInfo.MAddr_To_PartsInfo();
            tvwSysPars.Nodes[0].Text = "Project(" + CurrentPrjName + ")";
            tvwSysPars.SelectedNode = tvwSysPars.Nodes[0];
            tvwSysPars.ExpandAll();
            Refresh_PhoneBook();
            ParsInfo.IfEnbAllGroupInAlarmMsg();
            EnableSave();
        }

        /// <summary>
        /// Rebuilds the phone-book nodes from the tables. Groups are taken in index order until the
        /// first one whose name (row 0) is empty, up to iPhoneGroup_Max, and each is registered in
        /// the alarm messages under its position in the tree.
        /// </summary>
        private void Refresh_PhoneBook()
        {
            tvwSysPars.Nodes[0].Nodes["PBook"].Nodes.Clear();
            //loop get group
            for (int i = 0; i < clsPartsInfo.iPhoneGroup_Max; i++)
            {
                if (ParsInfo.GetGridData(clsPartsInfo.TreeName_PBOOK, i, 1, 0) == "")
                {
                    break;
                }
                String strGroupName = ParsInfo.GetGridData(clsPartsInfo.TreeName_PBOOK, i, 1, 0);
                ParsInfo.Add_GroupInAlarmMsg(strGroupName, tvwSysPars.Nodes[0].Nodes["PBook"].Nodes.Count);
                tvwSysPars.Nodes[0].Nodes["PBook"].Nodes.Add(strGroupName);
            }
            ParsInfo.IfEnbAllGroupInAlarmMsg();
        }

        /// <summary>
        /// Encodes the tables into the arrays and overwrites the open project from offset 0 with
        /// the three arrays in load order. Without an open writable stream it only reports failure.
        /// The stream stays open; tspExit_Click closes it.
        /// </summary>
        private void prjSave_Click(object sender, EventArgs e)
        {
            ParsInfo.PartsInfo_To_MAddr();
            if (CurrentPrjFStream == null || CurrentPrjFStream.CanWrite == false)
            {
                String strTemp;
                strTemp = rm.GetString("strSavePrjFail");
                MessageBox.Show(strTemp);
                return;
            }
            CurrentPrjFStream.Seek(0, SeekOrigin.Begin);
            CurrentPrjFStream.Write(clsPartsInfo.bSystem, 0, clsPartsInfo.bSystem.Length);
            CurrentPrjFStream.Write(clsPartsInfo.bPhoneBook, 0, clsPartsInfo.bPhoneBook.Length);
            CurrentPrjFStream.Write(clsPartsInfo.bAlarmMessage, 0, clsPartsInfo.bAlarmMessage.Length);
            String strTemp2;
            strTemp2 = rm.GetString("strSavePrjSuccess");
            MessageBox.Show(strTemp2);
        }

        /// <summary>
        /// Like New, but keeps the current tables and writes them into the chosen file, which
        /// becomes the open project.
        /// </summary>
        private void prjSaveAs_Click(object sender, EventArgs e)
        {
            ofdOpenPrj.CheckFileExists = false;
            ofdOpenPrj.Filter = "Paramater file(*.prj)|*.prj";
            ofdOpenPrj.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            if (ofdOpenPrj.ShowDialog() == DialogResult.OK)
            {
                String strTemp;
                String strTemp2;
                if (System.IO.File.Exists(ofdOpenPrj.FileName))
                {
                    strTemp = rm.GetString("strNewProjectTitle");
                    strTemp2 = rm.GetString("strNewProjectMsg");
                    DialogResult dialogResult = MessageBox.Show(strTemp2, strTemp, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Cancel) return;

                    if (CurrentPrjFStream != null) CurrentPrjFStream.Close();
                    CurrentPrjFStream = File.Open(ofdOpenPrj.FileName, FileMode.Create);
                }
                else
                {
                    if (CurrentPrjFStream != null) CurrentPrjFStream.Close();
                    CurrentPrjFStream = File.Open(ofdOpenPrj.FileName, FileMode.CreateNew);
                }
                CurrentPrjName = ofdOpenPrj.FileName.Substring(ofdOpenPrj.FileName.LastIndexOf("\\") + 1);
                tvwSysPars.Nodes[0].Text = "Project(" + CurrentPrjName + ")";
                tvwSysPars.SelectedNode = tvwSysPars.Nodes[0];
                tvwSysPars.ExpandAll();
                EnableSave();
                ParsInfo.PartsInfo_To_MAddr();
                if (CurrentPrjFStream == null || CurrentPrjFStream.CanWrite == false)
                {
                    strTemp2 = rm.GetString("strSavePrjFail");
                    MessageBox.Show(strTemp2);
                    return;
                }
                CurrentPrjFStream.Seek(0, SeekOrigin.Begin);
                CurrentPrjFStream.Write(clsPartsInfo.bSystem, 0, clsPartsInfo.bSystem.Length);
                CurrentPrjFStream.Write(clsPartsInfo.bPhoneBook, 0, clsPartsInfo.bPhoneBook.Length);
                CurrentPrjFStream.Write(clsPartsInfo.bAlarmMessage, 0, clsPartsInfo.bAlarmMessage.Length);
            }
        }

        /// <summary>
        /// Reboots the device after confirmation; the label put in for $ModuleName follows
        /// ModuleName (4, 5 or other). Mdev_FindMAddr must succeed before Update_MAddr points
        /// MdevCmd at the current address and the reset is sent. On success the port is closed and
        /// the button shows connect again.
        /// </summary>
        private void RebootDevice()
        {
            Boolean flag = false;
            byte regdata = 0x01;
            String strTemp;
            String strTemp2;
            Boolean bRet = false;
            if (ModuleName == 4)
            {
                strTemp = rm.GetString("strRebooting").Replace("$ModuleName", "GTP-541M");
                strTemp2 = rm.GetString("strIsReboot").Replace("$ModuleName", "GTP-541M");
            }
            else if (ModuleName == 5)
            {
                strTemp = rm.GetString("strRebooting").Replace("$ModuleName", "G-451x");
                strTemp2 = rm.GetString("strIsReboot").Replace("$ModuleName", "G-451x");
            }
            else
            {
                strTemp = rm.GetString("strRebooting").Replace("$ModuleName", "Device");
                strTemp2 = rm.GetString("strIsReboot").Replace("$ModuleName", "Device");
            }
            String strTemp3 = "";
            DialogResult dialogResult = MessageBox.Show(strTemp2, strTemp3, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);//strID168
            if (dialogResult == DialogResult.Cancel) return;
            setlblCmdStatus("normal", strTemp);
            Application.DoEvents();
            Cursor = Cursors.WaitCursor;
            Thread.Sleep(100);
            flag = MdevCmd.Mdev_FindMAddr(out regdata);
            if (!flag)//Correct modbus address not found
            {
                Cursor = Cursors.Default;
                strTemp = rm.GetString("strNotConnectToDevice");
                MessageBox.Show(strTemp);
                return;
            }
            Thread.Sleep(100);
            MdevCmd.Update_MAddr(Current_Modbus_Address);
            bRet = MdevCmd.Mdev_ResetDevice();
            if (bRet)
            {
                if (ModuleName == 4)
                {
                    strTemp = rm.GetString("strRebootSuccess").Replace("$ModuleName", "GTP-541M");
                }
                else if (ModuleName == 5)
                {
                    strTemp = rm.GetString("strRebootSuccess").Replace("$ModuleName", "G-451x");
                }
                else
                {
                    strTemp = rm.GetString("strRebootSuccess").Replace("$ModuleName", "Device");
                }
                this.setlblCmdStatus("normal", strTemp);
                MessageBox.Show(strTemp);
                COMPort.Close();
                tsplblPortStatus.Text = "COM Port Closed";
                tspConnect.Text = rm.GetString("strlblConnect");
            }
            else
            {
                if (ModuleName == 4)
                {
                    strTemp = rm.GetString("strRebootFail").Replace("$ModuleName", "GTP-541M");
                }
                else if (ModuleName == 5)
                {
                    strTemp = rm.GetString("strRebootFail").Replace("$ModuleName", "G-451x");
                }
                else
                {
                    strTemp = rm.GetString("strRebootFail").Replace("$ModuleName", "Device");
                }
                this.setlblCmdStatus("error", strTemp);
                MessageBox.Show(strTemp);
            }
            Cursor = Cursors.Default;

        }

        /// <summary>
        /// Restores device defaults after confirmation, using the same find-address step as
        /// RebootDevice. On success the device's address is read back with Mdev_GetMAddr, falling
        /// back to 1 if that fails, and shown before the port is closed.
        /// </summary>
        private void RecoverDevice()
        {
            Boolean flag = false;
            byte regdata = 0x01;
            String strTemp;
            Boolean bRet = false;

            strTemp = rm.GetString("strIsRecover");
            String strTemp2 = rm.GetString("strRecoverTitle");
            DialogResult dialogResult = MessageBox.Show(strTemp, strTemp2, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);//strID231
            if (dialogResult == DialogResult.Cancel) return;
            strTemp = rm.GetString("strRecovering");
            this.setlblCmdStatus("normal", strTemp);
            Application.DoEvents();
            Cursor = Cursors.WaitCursor;
            Thread.Sleep(100);
            flag = MdevCmd.Mdev_FindMAddr(out regdata);
            if (!flag)//Correct modbus address not found
            {
                Cursor = Cursors.Default;
                strTemp = rm.GetString("strNotConnectToDevice");
                MessageBox.Show(strTemp);
                return;
            }
            Thread.Sleep(100);
            MdevCmd.Update_MAddr(Current_Modbus_Address);
            bRet = MdevCmd.Mdev_RecoverDefault();
            if (bRet)
            {
                // Passing the static field as the out argument writes the address straight into
                // Current_Modbus_Address.
                if (!Mdev_GetMAddr(out Current_Modbus_Address))
                {
                    Current_Modbus_Address = 1;
                }
                tsplblMdevAddr.Text = Current_Modbus_Address.ToString();
                strTemp = rm.GetString("strRecoverSuccess");
                this.setlblCmdStatus("normal", strTemp);
                MessageBox.Show(strTemp);
                COMPort.Close();
                tsplblPortStatus.Text = "COM Port Closed";
                tspConnect.Text = rm.GetString("strlblConnect");
            }
            else
            {
                strTemp = rm.GetString("strRecoverFail");
                this.setlblCmdStatus("error", strTemp);
                MessageBox.Show(strTemp);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Status bar message: "error" shows it in red, "normal" in blue, and "clear" empties the
        /// label; any other type leaves it unchanged.
        /// </summary>
        public void setlblCmdStatus(String type, String strMsg)
        {
            if (type == "error")
            {
                this.tsplblCmdStatus.Text = strMsg;
                this.tsplblCmdStatus.ForeColor = Color.Red;
            }
            else if (type == "normal")
            {
                this.tsplblCmdStatus.Text = strMsg;
                this.tsplblCmdStatus.ForeColor = Color.Blue;
            }
            else if (type == "clear")
            {
                this.tsplblCmdStatus.Text = null;
                this.tsplblCmdStatus.ForeColor = Color.Blue;
            }
        }

        /// <summary>
        /// Shows the not-connected text both in red in the status bar and in a message box.
        /// </summary>
        public void ShowNotConnected()
        {
            String strTemp = rm.GetString("strNotConnectToDevice");
            setlblCmdStatus("error", strTemp);
            MessageBox.Show(strTemp);
        }

        /// <summary>
        /// Closes the project stream before the form, so its buffered writes reach the file.
        /// </summary>
        private void tspExit_Click(object sender, EventArgs e)
        {
            if (CurrentPrjFStream != null)
            {
                CurrentPrjFStream.Close();
            }
            Close();
        }

        /// <summary>
        /// The System menu items each open a modal dialog owned by this form, passing this form to
        /// the dialog's constructor.
        /// </summary>
        private void signalQualityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmCSQStrength frmCSQ = new frmCSQStrength(this);
            frmCSQ.ShowDialog(this);
        }

        private void firmwareVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmVersion frmAbout = new frmVersion(this);
            frmAbout.ShowDialog(this);
        }

        private void Learn_btn_Click(object sender, EventArgs e)
        {
            frmLearn learn = new frmLearn(this);
            learn.ShowDialog(this);
        }

        /// <summary>
        /// Both device actions ask for confirmation first; see RebootDevice and RecoverDevice.
        /// </summary>
        private void tsmResetGT530_Click(object sender, EventArgs e)
        {
            RebootDevice();
        }

        private void tsmDefaultParts_Click(object sender, EventArgs e)
        {
            RecoverDevice();
        }

        private void tsm_PINPUK_Click(object sender, EventArgs e)
        {
            frmPINCode frmPIN = new frmPINCode(this);
            frmPIN.ShowDialog(this);
        }

        private void voiceFileManagementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmVoiceFile frmVoice = new frmVoiceFile(this);
            frmVoice.ShowDialog(this);
        }

        private void engineerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmEngineerMode frmEng = new frmEngineerMode(this);
            frmEng.ShowDialog(this);
        }

        /// <summary>
        /// Unlike the other dialogs, the log window is shown without an owner and centred on the
        /// screen.
        /// </summary>
        private void LogButton_Click(object sender, EventArgs e)
        {
            FormLog formLog = new FormLog(this);
            formLog.StartPosition = FormStartPosition.CenterScreen;
            formLog.ShowDialog();
        }
        /// <summary>
        /// Lists the ports again each time the list opens, so newly attached adapters appear.
        /// </summary>
        private void tsp_cobCOM_DropDown(object sender, EventArgs e)
        {
            PortSort(tsp_cobCOM);
        }
    }
}
