/*
 * Sends a firmware file to a device over a serial port in one of two modes picked by radio
 * buttons: panel firmware from .upg files and modem firmware from .dwn files. The user opens a
 * port and browses a file, which stays open in BinRead. Start then launches three background
 * threads that share UpdateProcess, DWNInfo and TimeOutCnt. DownLoadBin sends one command for the
 * current Step whenever IsSuccess is set, ProcessRecvData matches the reply for that Step and then
 * advances Step and sets IsSuccess, and ProcessTimeOut counts 100 ms ticks while a reply is
 * pending. Steps run FIRST, SECOND, START, then PAGE and CODE alternate once per data packet until
 * the file is used up, then FINISH. Every loop ends once IsComplete turns true: from the stop
 * button, a timeout in DownLoadBin, the finish dialog, or a Step the receiver has no branch for.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.IO.Ports;

namespace DianTai
{
    /// <summary>
    /// The whole update state machine lives in fields of this form, read and written both by the UI
    /// thread and by the three worker threads started in buttonUpdateStart_Click.
    /// </summary>
    public class DianTai : Form
    {
        /// <summary>
        /// These are the values of UpdateProcess.Step, and both ProcessSendData and ProcessRecvData
        /// branch on them. IGNORE has no branch in either method, so setting it halts the receive
        /// loop.
        /// </summary>
        private const byte ID_CMD_UPDATE_BOOT_FIRST = 0x01;
        private const byte ID_CMD_UPDATE_BOOT_SECOND = 0x02;
        private const byte ID_CMD_UPDATE_BOOT_IN = 0x03;
        private const byte ID_CMD_UPDATE_BOOT_START = 0x04;
        private const byte ID_CMD_UPDATE_BOOT_PAGE = 0x05;
        private const byte ID_CMD_UPDATE_BOOT_CODE = 0x06;
        private const byte ID_CMD_UPDATE_BOOT_FINISH = 0x07;
        private const byte ID_CMD_UPDATE_BOOT_IGNORE = 0xFF;

        #region//define data struct
        /// <summary>
        /// Describes the file being sent. Only Len, Page, LastPage, CntNum and ErrorCnt are
        /// assigned in this class.
        /// </summary>
        public struct t_BinFileInfo
        {
            public long Len;            //0~3G
            public long Addr;          //文件读取地址。
            public long Page;          //整数页数
            public bool LastPage;      //最后一页。
            /// <summary>
            /// Byte offset into the file where the next packet starts. Each packet seeks here
            /// first, it is the progress bar value, and it goes back to 0 on stop or finish.
            /// </summary>
            public int CntNum;          //计数器。
            public int CntNumLast;      //计数器。
            public int ErrorCnt;        //超时以后发送的
        }
        /// <summary>
        /// Filled on browse and advanced by the send thread.
        /// </summary>
        t_BinFileInfo DWNInfo;
        /// <summary>
        /// Replaced on every browse, after the previous reader is closed.
        /// </summary>
        BinaryReader BinRead;
        FileStream fs;
        /// <summary>
        /// IsSuccess is the handshake between the threads: the receiver sets it when an ack
        /// matches, and the sender clears it before sending. IsComplete stops all three worker
        /// loops.
        /// </summary>
        public struct t_UpdateProcess
        {
            public bool IsReSend;         //是否重新发送。
            public bool IsSuccess;
            public bool IsComplete;
            public byte Step;
            public char Addr;
            public char Page;
            public char Overage;
        }
        t_UpdateProcess UpdateProcess;

        /// <summary>
        /// CMD_COMP_CNT counts matching bytes but drops to 0 on any mismatch, so it equals the ack
        /// length only when every byte matched. Example: a 5-byte reply whose third byte differs
        /// counts 1, 2, 0, 1, 2, which ends at 2, not 5.
        /// </summary>
        public bool CMD_COMP_FLAG = false;
        public int CMD_COMP_CNT = 0;
        /// <summary>
        /// Used as the offset for every Read and reset to 0 after each one. Nothing else changes
        /// it, so replies always land at data[0].
        /// </summary>
        public int CMD_DATA_CNT = 0;
        bool IsReceving = false;
        #endregion

        #region//Send Receive Command.
        /// <summary>
        /// Receive buffer for ack replies. The largest ack read into it is 14 bytes.
        /// </summary>
        byte[] data = new byte[256];
        /// <summary>
        /// Sent in both the FIRST and the SECOND step.
        /// </summary>
        byte[] CMD_BOOT_BYTE = { 0X40, 0X24, 0X2A, 0X25, 0X26, 0X23, 0X27, 0X22 };////切入boot命令
        /// <summary>
        /// Expected reply in the FIRST step and in the panel-mode SECOND step.
        /// </summary>
        byte[] ACK_BOOT_BYTE = { 0X0D, 0X0A, 0X41, 0X43, 0X4B };                      ///确认切入BOOT正
        byte[] ACK_INBOOT_BYTE = { 0X0D, 0X0A, 0X41, 0X43, 0X4B, 0X0D, 0X0A, 0X69, 0X6E, 0X74, 0X6F, 0X20, 0X62, 0X6F, 0X6F, 0X74, 0X0D, 0X0A }; ///确认切入BOOT正
        byte[] CMD_START_BYTE = { 0x62, 0x6F, 0x6F, 0x74, 0x5F, 0x73, 0x74, 0x61, 0x72, 0x74 };    ///开始
        byte[] ACK_START_BYTE = { 0X0D, 0X0A, 0x62, 0x6F, 0x6F, 0x74, 0X20, 0x73, 0x74, 0x61, 0x72, 0x74, 0X0D, 0X0A };
        byte[] CMD_PAGE_BYTE = { 0x77, 0x72, 0x69, 0x74, 0x65, 0x20, 0x70, 0x61, 0x67, 0x65 };            ////获取页数
        byte[] ACK_PAGE_BYTE = { 0x0D, 0x0A, 0x67, 0x65, 0x74, 0x20, 0x70, 0x61, 0x67, 0x65, 0x0D, 0x0A };
        /// <summary>
        /// Sized for the modem packet: 512 data bytes, a 2-byte checksum and one trailer byte.
        /// Panel packets use only the first 258 bytes.
        /// </summary>
        byte[] CMD_DATA_BYTE = new byte[515];                          ////数据包
        /// <summary>
        /// Reply to each data packet in both modes. A match either moves on to the next page or to
        /// FINISH.
        /// </summary>
        byte[] ACK_DATA_BYTE = { 0x0D, 0x0A, 0x77, 0x72, 0x69, 0x74, 0x65, 0x20, 0x4F, 0x4B, 0x0D, 0x0A };
        byte[] CMD_FINISH_BYTE = { 0x49, 0x53, 0x50, 0x20, 0x66, 0x69, 0x6E, 0x69, 0x73, 0x68 };
        #endregion

        private OpenFileDialog OpenDWNFile = new OpenFileDialog();
        byte[] SendByte = new byte[258];
        byte[] ReceiveByte = new byte[258];

        /// <summary>
        /// ProcessTimeOut raises this once every 100 ms while no ack is pending. When it reaches
        /// 30, after 29 ticks or roughly 2.9 s, DownLoadBin stops the transfer. It is reset to 1
        /// after each send.
        /// </summary>
        int TimeOutCnt = 1;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DianTai()
        {
            InitializeComponent();
            // The port list is filled once, when the form loads.
            this.Load += new EventHandler(SerialPortLoad);
            // This turns off the WinForms cross-thread check, which is what lets the worker
            // threads set labels, buttons and the progress bar directly.
            Control.CheckForIllegalCrossThreadCalls = false;
        }
        /// <summary>
        /// 程序加载函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SerialPortLoad(object sender, EventArgs e)
        {
            try
            {
                comboBoxSerialPort.Items.Clear();
                // When the list is empty, setting SelectedIndex to 0 below throws
                // ArgumentOutOfRangeException, and the catch reports that no port is available.
                string[] serialPorts = SerialPort.GetPortNames();//获取可用串口列表
                foreach (string item in serialPorts)
                {
                    this.comboBoxSerialPort.Items.Add(item);
                }
                this.comboBoxSerialPort.SelectedIndex = 0;

            }
            catch
            {
                MessageBox.Show("No Available Serial Port！", "Radio Update Tool");
            }
        }

        /// <summary>
        /// 打开串口函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonTurnOn_Click(object sender, EventArgs e)
        {
            try
            {
                // A Write that cannot finish within 1 s throws TimeoutException on the calling
                // thread.
                serialPortx.WriteTimeout = 1000;
                // ReadTo in the modem boot step gives up after 100 ms, so its loop can see a stop
                // or an overtime.
                serialPortx.ReadTimeout = 100;
                serialPortx.NewLine = "\r\n";
                serialPortx.PortName = comboBoxSerialPort.Text;    ///串口名 
                //设置串口波特率
                serialPortx.BaudRate = Convert.ToInt32(comboBoxBaudRate.Text);  ///设置波特率
                //串口数据位
                serialPortx.DataBits = Convert.ToInt32(comboBoxDataBit.Text);
                //串口停止位
                if (comboBoxStopBit.Text == "1.0")
                    serialPortx.StopBits = StopBits.One;
                else if (comboBoxStopBit.Text == "1.5")
                    serialPortx.StopBits = StopBits.OnePointFive;
                else if (comboBoxStopBit.Text == "2.0")
                    serialPortx.StopBits = StopBits.Two;
                else
                    serialPortx.StopBits = StopBits.One;
                //设置校验位
                if (comboBoxParity.Text == "无")
                    serialPortx.Parity = Parity.None;
                else if (comboBoxParity.Text == "奇校验")
                    serialPortx.Parity = Parity.Odd;
                else if (comboBoxParity.Text == "偶校验")
                    serialPortx.Parity = Parity.Even;
                else
                    serialPortx.Parity = Parity.None;
                //打开串口
                serialPortx.Open();
                if (serialPortx.IsOpen)
                {
                    buttonTurnOn.Enabled = false;
                    buttonOff.Enabled = true;
                    comboBoxSerialPort.Enabled = false;
                    comboBoxBaudRate.Enabled = false;
                    labelSerialStatus.Text = "Serial Port：Opened ";
                    // No send or receive branch handles this step.
                    UpdateProcess.Step = ID_CMD_UPDATE_BOOT_IGNORE;
                }
            }
            catch (Exception ex)
            {
                // This runs whether or not Open succeeded, so the port is left closed after any
                // failure.
                serialPortx.Close();
                MessageBox.Show("Open Serial Port fail！" + ex.Message, "Radio Update Tool");
                labelSerialStatus.Text = "Serial Port：Closed ";
                buttonTurnOn.Enabled = true;
                buttonOff.Enabled = false;
            }
        }

        /// <summary>
        /// 关闭串口函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOff_Click(object sender, EventArgs e)
        {
            serialPortx.Close();
            labelSerialStatus.Text = "Serial Port：Closed ";
            buttonTurnOn.Enabled = true;
            buttonOff.Enabled = false;
            comboBoxSerialPort.Enabled = true;
            comboBoxBaudRate.Enabled = true;
        }

        /// <summary>
        /// 打开文件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // The two branches differ only in the file filter. buttonUpdateStart_Click later
            // compares that filter with the selected mode to reject a mismatched file.
            if (radioButtonCTRL.Checked == true)
            {
                OpenDWNFile.InitialDirectory = System.Windows.Forms.Application.StartupPath + "\\";//指定文件对话框显示的初始目录。
                OpenDWNFile.RestoreDirectory = true;
                OpenDWNFile.Filter = "(*.upg)|*.upg";
                OpenDWNFile.ValidateNames = true; //验证用户是否输入了一个有效的 Windows 文件名
                OpenDWNFile.CheckPathExists = true;
                OpenDWNFile.CheckFileExists = true;
                if (OpenDWNFile.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Start stays disabled until a file has been opened and sized, so a failed
                        // open leaves it off.
                        buttonUpdateStart.Enabled = false;
                        textBoxDWNBinFileSize.Text = null;
                        textBoxBrowse.Text = null;
                        progressBar1.Value = 0;
                        DWNInfo.CntNum = 0;
                        // The stream stays open after browsing, until the next file is opened;
                        // ProcessSendData seeks in it and reads it during the transfer.
                        if (BinRead != null)
                            BinRead.Close();
                        fs = new FileStream(OpenDWNFile.FileName, FileMode.Open, FileAccess.Read);
                        BinRead = new BinaryReader(fs);
                        DWNInfo.Len = BinRead.BaseStream.Length;
                        // Counts whole 512-byte pages only, so a 1000-byte file gives 1.
                        DWNInfo.Page = BinRead.BaseStream.Length / 512;
                        // Files over int.MaxValue bytes throw OverflowException here, which the
                        // catch reports as a failed open.
                        progressBar1.Maximum = Convert.ToInt32(DWNInfo.Len);
                        if ((progressBar1.Maximum % 512) != 0)
                        {
                            // Rounds the maximum up to a multiple of 512 because modem packets
                            // advance CntNum by 512 even past the end of the file. Example: a
                            // 1000-byte file gets a maximum of 1024, which CntNum reaches after
                            // two packets.
                            progressBar1.Maximum += 512 - progressBar1.Maximum % 512;
                        }
                        textBoxDWNBinFileSize.Text = DWNInfo.Len.ToString();
                        textBoxBrowse.Text = OpenDWNFile.FileName;
                        buttonUpdateStart.Enabled = true;
                    }
                    catch
                    {
                        MessageBox.Show("Open firmware fail！", "Radio Update Tool");
                    }
                }
            }
            else if (radioButtonINSIDE.Checked == true)
            {
                OpenDWNFile.InitialDirectory = System.Windows.Forms.Application.StartupPath + "\\";//指定文件对话框显示的初始目录。
                OpenDWNFile.RestoreDirectory = true;
                OpenDWNFile.Filter = "(*.dwn)|*.dwn";
                OpenDWNFile.ValidateNames = true; //验证用户是否输入了一个有效的 Windows 文件名
                OpenDWNFile.CheckPathExists = true;
                OpenDWNFile.CheckFileExists = true;
                if (OpenDWNFile.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        buttonUpdateStart.Enabled = false;
                        textBoxDWNBinFileSize.Text = null;
                        textBoxBrowse.Text = null;
                        progressBar1.Value = 0;
                        DWNInfo.CntNum = 0;
                        if (BinRead != null)
                            BinRead.Close();
                        fs = new FileStream(OpenDWNFile.FileName, FileMode.Open, FileAccess.Read);
                        BinRead = new BinaryReader(fs);
                        DWNInfo.Len = BinRead.BaseStream.Length;
                        DWNInfo.Page = BinRead.BaseStream.Length / 512;
                        progressBar1.Maximum = Convert.ToInt32(DWNInfo.Len);
                        if ((progressBar1.Maximum % 512) != 0)
                        {
                            progressBar1.Maximum += 512 - progressBar1.Maximum % 512;
                        }
                        textBoxDWNBinFileSize.Text = DWNInfo.Len.ToString();
                        textBoxBrowse.Text = OpenDWNFile.FileName;
                        buttonUpdateStart.Enabled = true;
                    }
                    catch
                    {
                        MessageBox.Show("Open firmware fail！", "Radio Update Tool");
                    }
                }
            }
            else
            {
                MessageBox.Show("Select firmware please！", "Radio Update Software", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// 发送函数。
        /// </summary>
        private void ProcessSendData()
        {
            // Called only from DownLoadBin, once for each acknowledged step. It sends the command
            // for the current Step, and a Step with no branch here sends nothing.
            if (UpdateProcess.Step == ID_CMD_UPDATE_BOOT_FIRST)
            {
                serialPortx.Write(CMD_BOOT_BYTE, 0, CMD_BOOT_BYTE.Length);
            }
            else if (UpdateProcess.Step == ID_CMD_UPDATE_BOOT_SECOND)
            {
                serialPortx.Write(CMD_BOOT_BYTE, 0, CMD_BOOT_BYTE.Length);
            }
            else if (UpdateProcess.Step == ID_CMD_UPDATE_BOOT_START)
            {
                serialPortx.Write(CMD_START_BYTE, 0, CMD_START_BYTE.Length);
            }
            else if (UpdateProcess.Step == ID_CMD_UPDATE_BOOT_PAGE)
            {
                serialPortx.Write(CMD_PAGE_BYTE, 0, CMD_PAGE_BYTE.Length);
            }
            else if (UpdateProcess.Step == ID_CMD_UPDATE_BOOT_CODE)
            {
                int cnt, sum = 0;
                // Every packet starts with a seek, so the read position always follows CntNum,
                // including after CntNum is reset to 0.
                BinRead.BaseStream.Seek(DWNInfo.CntNum, SeekOrigin.Begin);
                if (radioButtonINSIDE.Checked == true)
                {
                    // The modem packet is always 512 bytes, with 0xFF padding after the end of the
                    // file. CntNum advances for every byte, padding included.
                    for (cnt = 0; cnt < 512; cnt++)
                    {
                        if ((DWNInfo.CntNum) < DWNInfo.Len)
                        {
                            CMD_DATA_BYTE[cnt] = BinRead.ReadByte();
                        }
                        else
                        {
                            CMD_DATA_BYTE[cnt] = 0XFF;
                        }

                        // Only the checksum uses the XOR; the data bytes go out unchanged. For
                        // example, a byte of 0x33 adds 0 and a 0xFF pad adds 0xCC.
                        sum += CMD_DATA_BYTE[cnt] ^ 0X33;
                        DWNInfo.CntNum++;
                    }
                    progressBar1.Value = DWNInfo.CntNum;

                    // Only the low 16 bits of the sum are sent, high byte first. Example: a sum of
                    // 0x1ABCD sends 0xAB, then 0xCD.
                    CMD_DATA_BYTE[512] = (byte)(sum >> 8);
                    CMD_DATA_BYTE[513] = (byte)sum;
                    CMD_DATA_BYTE[514] = 0X03;
                    serialPortx.Write(CMD_DATA_BYTE, 0, CMD_DATA_BYTE.Length);
                }
                else if (radioButtonCTRL.Checked == true)
                {
                    // The panel packet is 256 raw bytes with no XOR and no trailer. Past the end
                    // of the file it is filled with 0xFF, which counts in the checksum but not in
                    // CntNum. Example: 256 bytes of 0x01 sum to 0x100, so bytes 256 and 257 are
                    // 0x01 and 0x00.
                    for (cnt = 0; cnt < 256; cnt++)
                    {
                        if ((DWNInfo.CntNum) < DWNInfo.Len)
                        {
                            CMD_DATA_BYTE[cnt] = BinRead.ReadByte();
                            DWNInfo.CntNum++;
                        }
                        else
                        {
                            CMD_DATA_BYTE[cnt] = 0XFF;
                        }
                        sum += CMD_DATA_BYTE[cnt];
                    }
                    progressBar1.Value = DWNInfo.CntNum;

                    // Integer percent of the file sent. For example, 300 of 1000 bytes shows 30%.
                    labelProcess.Text = Convert.ToString(DWNInfo.CntNum * 100 / DWNInfo.Len) + "%";

                    CMD_DATA_BYTE[256] = (byte)(sum >> 8);
                    CMD_DATA_BYTE[257] = (byte)sum;
                    // Only the 258 panel bytes go out, not the 515-byte buffer.
                    serialPortx.Write(CMD_DATA_BYTE, 0, 258);
                }

            }
            else if (UpdateProcess.Step == ID_CMD_UPDATE_BOOT_FINISH)
            {
                // Sets Step to IGNORE after sending, so no further command follows. The receive
                // thread has already left its loop when it matched the last data ack.
                serialPortx.Write(CMD_FINISH_BYTE, 0, CMD_FINISH_BYTE.Length);
                DWNInfo.CntNum = 0;
                UpdateProcess.Step = ID_CMD_UPDATE_BOOT_IGNORE;

                buttonUpdateStart.Enabled = true;
                buttonUpdateStop.Enabled = false;
                buttonBrowse.Enabled = true;
                labelTips.Visible = false;
                labelProcess.Text = (DWNInfo.CntNum * 100 / DWNInfo.Len).ToString() + "%";
                // The dialog blocks this send thread. IsComplete turns true only after OK, and
                // that ends the timeout thread's loop.
                if (System.Windows.Forms.MessageBox.Show("Update firmware Successfully！", "Radio Update Software", MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    UpdateProcess.IsComplete = true;
                }
            }
        }


        /// <summary>
        /// 接受函数。
        /// </summary>
        private void ProcessRecvData()
        {
            // Polls the port and takes a reply only when the buffered byte count equals exactly
            // that step's ack length. A reply that fails the byte match is consumed without
            // setting IsSuccess, so nothing is resent and the step waits for DownLoadBin's
            // timeout.
            while (UpdateProcess.IsComplete == false)
            {
                if (UpdateProcess.Step == ID_CMD_UPDATE_BOOT_FIRST)
                {
                    if (serialPortx.BytesToRead == ACK_BOOT_BYTE.Length)
                    {
                        serialPortx.Read(data, 0, ACK_BOOT_BYTE.Length);
                        CMD_DATA_CNT = 0;
                        CMD_COMP_CNT = 0;

                        for (int cnt = 0; cnt < ACK_BOOT_BYTE.Length; cnt++)
                        {
                            if (data[cnt] == ACK_BOOT_BYTE[cnt])
                                CMD_COMP_CNT++;
                            else
                                CMD_COMP_CNT = 0;
                        }
                        if (CMD_COMP_CNT == ACK_BOOT_BYTE.Length)
                        {
                            DWNInfo.ErrorCnt = 0;
                            UpdateProcess.Step = ID_CMD_UPDATE_BOOT_SECOND;
                            UpdateProcess.IsSuccess = true;
                        }
                    }
                }
                else if (UpdateProcess.Step == ID_CMD_UPDATE_BOOT_SECOND)
                {
                    if (radioButtonINSIDE.Checked == true)
                    {
                        string text = "into boot";//要查找的字符串
                        // In modem mode this step waits for text rather than a fixed-length ack.
                        // ReadTo waits up to ReadTimeout for it; on a timeout the loop checks
                        // IsComplete and waits again.
                        try
                        {
                            // ReadTo consumes everything up to and including the text.
                            serialPortx.ReadTo(text);
                        }
                        catch (TimeoutException)
                        {
                            continue;
                        }
                        // Drops any bytes after the text, so the START step's exact-length check
                        // counts only its own reply.
                        serialPortx.DiscardInBuffer();
                        UpdateProcess.Step = ID_CMD_UPDATE_BOOT_START;
                        UpdateProcess.IsSuccess = true;
                    }
                    else if (radioButtonCTRL.Checked == true)
                    {
                        if (serialPortx.BytesToRead == this.ACK_BOOT_BYTE.Length)
                        {
                            // Reads at offset 0, since CMD_DATA_CNT is always 0 here.
                            serialPortx.Read(data, CMD_DATA_CNT, ACK_BOOT_BYTE.Length);
                            CMD_DATA_CNT = 0;
                            CMD_COMP_CNT = 0;

                            for (int cnt = 0; cnt < ACK_BOOT_BYTE.Length; cnt++)
                            {
                                if (data[cnt] == ACK_BOOT_BYTE[cnt])
                                    CMD_COMP_CNT++;
                                else
                                    CMD_COMP_CNT = 0;
                            }
                            if (CMD_COMP_CNT == ACK_BOOT_BYTE.Length)
                            {
                                DWNInfo.ErrorCnt = 0;
                                UpdateProcess.Step = ID_CMD_UPDATE_BOOT_START;
                                UpdateProcess.IsSuccess = true;
                            }
                        }
                    }
                }
                else if (UpdateProcess.Step == ID_CMD_UPDATE_BOOT_START)
                {
                    // The modem and panel paths rejoin here, both waiting for the same start
                    // reply.
                    if (serialPortx.BytesToRead == ACK_START_BYTE.Length)
                    {
                        serialPortx.Read(data, CMD_DATA_CNT, ACK_START_BYTE.Length);
                        CMD_DATA_CNT = 0;
                        CMD_COMP_CNT = 0;
                        for (int cnt = 0; cnt < ACK_START_BYTE.Length; cnt++)
                        {
                            if (data[cnt] == ACK_START_BYTE[cnt])
                                CMD_COMP_CNT++;
                            else
                                CMD_COMP_CNT = 0;
                        }
                        if (CMD_COMP_CNT == ACK_START_BYTE.Length)
                        {
                            DWNInfo.ErrorCnt = 0;
                            UpdateProcess.Step = ID_CMD_UPDATE_BOOT_PAGE;
                            labelTips.Text = "更新中....";
                            UpdateProcess.IsSuccess = true;
                        }
                    }
                }
                else if (UpdateProcess.Step == ID_CMD_UPDATE_BOOT_PAGE)
                {
                    // Each data packet is preceded by its own page command and ack.
                    if (serialPortx.BytesToRead == ACK_PAGE_BYTE.Length)
                    {
                        serialPortx.Read(data, CMD_DATA_CNT, ACK_PAGE_BYTE.Length);
                        CMD_DATA_CNT = 0;
                        CMD_COMP_CNT = 0;
                        for (int cnt = 0; cnt < ACK_PAGE_BYTE.Length; cnt++)
                        {
                            if (data[cnt] == ACK_PAGE_BYTE[cnt])
                                CMD_COMP_CNT++;
                            else
                                CMD_COMP_CNT = 0;
                        }
                        if (CMD_COMP_CNT == ACK_PAGE_BYTE.Length)
                        {
                            UpdateProcess.Step = ID_CMD_UPDATE_BOOT_CODE;
                            UpdateProcess.IsSuccess = true;
                        }
                    }
                }
                else if (UpdateProcess.Step == ID_CMD_UPDATE_BOOT_CODE)
                {
                    if (serialPortx.BytesToRead == ACK_DATA_BYTE.Length)
                    {
                        serialPortx.Read(data, CMD_DATA_CNT, ACK_DATA_BYTE.Length);
                        CMD_DATA_CNT = 0;
                        CMD_COMP_CNT = 0;
                        for (int cnt = 0; cnt < ACK_DATA_BYTE.Length; cnt++)
                        {
                            if (data[cnt] == ACK_DATA_BYTE[cnt])
                                CMD_COMP_CNT++;
                            else
                                CMD_COMP_CNT = 0;
                        }
                        if (CMD_COMP_CNT == ACK_DATA_BYTE.Length)
                        {
                            // Once CntNum has reached or passed the file length, the last
                            // acknowledged packet is taken as the final one.
                            if ((DWNInfo.CntNum) >= DWNInfo.Len)
                            {
                                DWNInfo.LastPage = true;
                                UpdateProcess.Step = ID_CMD_UPDATE_BOOT_FINISH;
                                radioButtonCTRL.Enabled = true;//打开切换
                                radioButtonINSIDE.Enabled = true;//打开切换
                                buttonUpdateStart.Enabled = true;
                                // The progress bar and CntNum are reset here, before the finish
                                // command is sent.
                                progressBar1.Value = 0;
                                labelTips.Visible = false;
                                DWNInfo.CntNum = 0;

                                UpdateProcess.IsSuccess = true;
                                // The receive thread exits here. Its last act is setting
                                // IsSuccess, which lets DownLoadBin send the finish command.
                                break;
                            }
                            else
                            {
                                DWNInfo.LastPage = false;
                                // More data remains, so the cycle goes back to the page command,
                                // and the next packet seeks to the new CntNum.
                                UpdateProcess.Step = ID_CMD_UPDATE_BOOT_PAGE;
                                UpdateProcess.IsSuccess = true;
                                UpdateProcess.IsComplete = false;
                            }
                        }
                    }
                }
                else
                {
                    // Any step without a branch here, such as ID_CMD_UPDATE_BOOT_IGNORE, ends the
                    // receive loop.
                    UpdateProcess.IsComplete = true;
                }
            }
        }

        /// <summary>
        /// 发送线程。
        /// </summary>
        /// <param name="msg"></param>
        private void DownLoadBin(object msg)
        {
            // The msg argument is not read. Loop state comes entirely from the shared fields.
            while (UpdateProcess.IsComplete == false)
            {
                // Only one command is sent per acknowledged step. Clearing IsSuccess before sending
                // makes this thread wait for the next ack, even one that comes back at once.
                if ((UpdateProcess.IsSuccess == true) && (TimeOutCnt < 30))
                {
                    UpdateProcess.IsSuccess = false;
                    ProcessSendData();
                    TimeOutCnt = 1;
                }
                else
                {
                    // When no ack arrives, IsSuccess stays false and this branch waits until
                    // ProcessTimeOut has pushed TimeOutCnt to 30.
                    if (TimeOutCnt >= 30)
                    {
                        // Setting this first stops the receive and timeout loops before the dialog
                        // blocks this thread.
                        UpdateProcess.IsComplete = true;
                        if (System.Windows.Forms.MessageBox.Show("Update firmware overtime,try it again please！", "Radio Update Software", MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK)
                        {
                            // Runs the stop handler on this worker thread, which resets the
                            // buttons, CntNum and Step.
                            buttonUpdateStop_Click(new object(), new EventArgs());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 发送超时重发线程。
        /// </summary>
        private void ProcessTimeOut()
        {
            // Counts only while a reply is pending. Each count is followed by a 100 ms sleep, so
            // 29 counts take about 2.9 s.
            while (UpdateProcess.IsComplete == false)
            {
                if (UpdateProcess.IsSuccess == false)//发送失败
                {
                    TimeOutCnt++;
                    Thread.Sleep(100);
                }
                else
                {
                    // An ack that arrives keeps the count at 1, so the limit measures only the
                    // current wait.
                    TimeOutCnt = 1;
                }
            }
        }



        private void buttonUpdateStart_Click(object sender, EventArgs e)
        {
            //判断更新对象。
            if (((radioButtonCTRL.Checked == true) && (OpenDWNFile.Filter == "(*.dwn)|*.dwn")) || ((radioButtonINSIDE.Checked == true) && (OpenDWNFile.Filter == "(*.upg)|*.upg")))
            {
                System.Windows.Forms.MessageBox.Show("Updating object isn't matches with firmware！", "Radio Update Software", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            ///判断串口是否打开。
            else if (this.serialPortx.IsOpen == false)
            {
                System.Windows.Forms.MessageBox.Show("Open serial port please！", "Radio Update Software", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Choosing Cancel closes the port and re-enables the port settings, so they can be
                // changed before the next attempt.
                if (System.Windows.Forms.MessageBox.Show("Is serial Parameter OK？", "Radio Update Software", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    this.buttonUpdateStop.Enabled = true;
                    this.buttonUpdateStart.Enabled = false;
                    this.buttonBrowse.Enabled = false;
                    this.UpdateProcess.Step = ID_CMD_UPDATE_BOOT_FIRST;
                    if ((radioButtonCTRL.Checked == true) || (radioButtonINSIDE.Checked == true))
                    {
                        radioButtonCTRL.Enabled = false;//关闭切换
                        radioButtonINSIDE.Enabled = false;//关闭切换
                        // Stale bytes would upset the exact-length check for the first boot ack.
                        serialPortx.DiscardInBuffer();//清缓冲区
                        labelTips.Visible = true;//model
                        labelProcess.Text = (DWNInfo.CntNum * 100 / DWNInfo.Len).ToString() + "%";
                        labelTips.Text = "Connecting....Waiting Ack";
                        buttonUpdateStart.Enabled = false;
                        // These must be set before the threads start. Each loop checks IsComplete
                        // on entry, and IsSuccess set to true makes DownLoadBin send the first
                        // boot command at once.
                        UpdateProcess.IsComplete = false;
                        UpdateProcess.IsSuccess = true;
                        UpdateProcess.IsReSend = false;

                        // Background threads do not keep the process alive if the form closes
                        // mid-transfer.
                        Thread TimeOutT = new Thread(ProcessTimeOut);
                        TimeOutT.IsBackground = true;
                        TimeOutT.Start();
                        Thread Down = new Thread(DownLoadBin);
                        Down.IsBackground = true;
                        Down.Start();
                        Thread Recv = new Thread(ProcessRecvData);
                        Recv.IsBackground = true;
                        Recv.Start();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Select updating object please！", "Radio Update Software", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    this.serialPortx.Close();
                    this.labelSerialStatus.Text = "Serial Port:Closed ";
                    labelProcess.Text = (DWNInfo.CntNum * 100 / DWNInfo.Len).ToString() + "%";
                    this.buttonTurnOn.Enabled = true;
                    this.buttonOff.Enabled = false;
                    this.buttonBrowse.Enabled = true;
                    this.comboBoxSerialPort.Enabled = true;
                    this.comboBoxBaudRate.Enabled = true;
                }
            }
        }

        private void VersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modally, with this form as the owner.
            AboutInfo AboutMeForm = new AboutInfo();
            AboutMeForm.ShowDialog(this);
        }

        /// <summary>
        /// Called both by the button and, after a timeout, from DownLoadBin on its thread.
        /// </summary>
        private void buttonUpdateStop_Click(object sender, EventArgs e)
        {
            radioButtonCTRL.Enabled = true;//打开切换
            radioButtonINSIDE.Enabled = true;//打开切换
            // The loops see this flag on their next check. The 100 ms sleep gives them time to
            // exit; the threads are not joined.
            UpdateProcess.IsComplete = true;//关闭线程
            Thread.Sleep(100);//等待线程结束。
            // With CntNum at 0 the next start seeks to the file's beginning, and with Step at
            // IGNORE the receiver has no branch left to run.
            DWNInfo.CntNum = 0;
            UpdateProcess.Step = ID_CMD_UPDATE_BOOT_IGNORE;

            buttonUpdateStart.Enabled = true;
            buttonUpdateStop.Enabled = false;
            buttonBrowse.Enabled = true;
            labelTips.Visible = false;
            labelProcess.Text = (DWNInfo.CntNum * 100 / DWNInfo.Len).ToString() + "%";
            progressBar1.Value = 0;//清零
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。 
        /// </summary> 
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param> 
        protected override void Dispose(bool disposing)
        {
            // serialPortx was created with this container, so disposing the container also
            // disposes the port.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DianTai));
            this.groupBoxSerialSet = new System.Windows.Forms.GroupBox();
            this.labelSerialStatus = new System.Windows.Forms.Label();
            this.labelParity = new System.Windows.Forms.Label();
            this.comboBoxParity = new System.Windows.Forms.ComboBox();
            this.labelBaudRate = new System.Windows.Forms.Label();
            this.comboBoxBaudRate = new System.Windows.Forms.ComboBox();
            this.buttonOff = new System.Windows.Forms.Button();
            this.buttonTurnOn = new System.Windows.Forms.Button();
            this.labelStopBit = new System.Windows.Forms.Label();
            this.comboBoxStopBit = new System.Windows.Forms.ComboBox();
            this.labelDataBit = new System.Windows.Forms.Label();
            this.comboBoxDataBit = new System.Windows.Forms.ComboBox();
            this.labelSerialPort = new System.Windows.Forms.Label();
            this.comboBoxSerialPort = new System.Windows.Forms.ComboBox();
            this.groupBoxBrowse = new System.Windows.Forms.GroupBox();
            this.labelDWNBinFileSizeUnit = new System.Windows.Forms.Label();
            this.labelDWNBinFileSize = new System.Windows.Forms.Label();
            this.textBoxDWNBinFileSize = new System.Windows.Forms.TextBox();
            this.textBoxBrowse = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.groupBoxProcess = new System.Windows.Forms.GroupBox();
            this.labelProcess = new System.Windows.Forms.Label();
            this.buttonUpdateStop = new System.Windows.Forms.Button();
            this.labelTips = new System.Windows.Forms.Label();
            this.buttonUpdateStart = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.menuStripOption = new System.Windows.Forms.MenuStrip();
            this.ToolStripMenuItemOption = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.VersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serialPortx = new System.IO.Ports.SerialPort(this.components);
            this.radioButtonCTRL = new System.Windows.Forms.RadioButton();
            this.radioButtonINSIDE = new System.Windows.Forms.RadioButton();
            this.groupBoxSerialSet.SuspendLayout();
            this.groupBoxBrowse.SuspendLayout();
            this.groupBoxProcess.SuspendLayout();
            this.menuStripOption.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxSerialSet
            // 
            this.groupBoxSerialSet.Controls.Add(this.labelSerialStatus);
            this.groupBoxSerialSet.Controls.Add(this.labelParity);
            this.groupBoxSerialSet.Controls.Add(this.comboBoxParity);
            this.groupBoxSerialSet.Controls.Add(this.labelBaudRate);
            this.groupBoxSerialSet.Controls.Add(this.comboBoxBaudRate);
            this.groupBoxSerialSet.Controls.Add(this.buttonOff);
            this.groupBoxSerialSet.Controls.Add(this.buttonTurnOn);
            this.groupBoxSerialSet.Controls.Add(this.labelStopBit);
            this.groupBoxSerialSet.Controls.Add(this.comboBoxStopBit);
            this.groupBoxSerialSet.Controls.Add(this.labelDataBit);
            this.groupBoxSerialSet.Controls.Add(this.comboBoxDataBit);
            this.groupBoxSerialSet.Controls.Add(this.labelSerialPort);
            this.groupBoxSerialSet.Controls.Add(this.comboBoxSerialPort);
            this.groupBoxSerialSet.Location = new System.Drawing.Point(13, 51);
            this.groupBoxSerialSet.Name = "groupBoxSerialSet";
            this.groupBoxSerialSet.Size = new System.Drawing.Size(178, 258);
            this.groupBoxSerialSet.TabIndex = 0;
            this.groupBoxSerialSet.TabStop = false;
            this.groupBoxSerialSet.Text = "Serial Port Settings";
            // 
            // labelSerialStatus
            // 
            this.labelSerialStatus.AutoSize = true;
            this.labelSerialStatus.Location = new System.Drawing.Point(13, 230);
            this.labelSerialStatus.Name = "labelSerialStatus";
            this.labelSerialStatus.Size = new System.Drawing.Size(101, 12);
            this.labelSerialStatus.TabIndex = 12;
            this.labelSerialStatus.Text = "Port State: None";
            // 
            // labelParity
            // 
            this.labelParity.AutoSize = true;
            this.labelParity.Location = new System.Drawing.Point(1, 150);
            this.labelParity.Name = "labelParity";
            this.labelParity.Size = new System.Drawing.Size(77, 12);
            this.labelParity.TabIndex = 11;
            this.labelParity.Text = "Parity Bit：";
            // 
            // comboBoxParity
            // 
            this.comboBoxParity.Enabled = false;
            this.comboBoxParity.FormattingEnabled = true;
            this.comboBoxParity.Items.AddRange(new object[] {
            "无",
            "奇校验",
            "偶校验"});
            this.comboBoxParity.Location = new System.Drawing.Point(80, 147);
            this.comboBoxParity.Name = "comboBoxParity";
            this.comboBoxParity.Size = new System.Drawing.Size(88, 20);
            this.comboBoxParity.TabIndex = 10;
            this.comboBoxParity.Text = "无";
            // 
            // labelBaudRate
            // 
            this.labelBaudRate.AutoSize = true;
            this.labelBaudRate.Location = new System.Drawing.Point(7, 65);
            this.labelBaudRate.Name = "labelBaudRate";
            this.labelBaudRate.Size = new System.Drawing.Size(71, 12);
            this.labelBaudRate.TabIndex = 9;
            this.labelBaudRate.Text = "Baud Rate：";
            // 
            // comboBoxBaudRate
            // 
            this.comboBoxBaudRate.FormattingEnabled = true;
            this.comboBoxBaudRate.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.comboBoxBaudRate.Location = new System.Drawing.Point(80, 62);
            this.comboBoxBaudRate.Name = "comboBoxBaudRate";
            this.comboBoxBaudRate.Size = new System.Drawing.Size(88, 20);
            this.comboBoxBaudRate.TabIndex = 8;
            this.comboBoxBaudRate.Text = "115200";
            // 
            // buttonOff
            // 
            this.buttonOff.Enabled = false;
            this.buttonOff.Location = new System.Drawing.Point(93, 188);
            this.buttonOff.Name = "buttonOff";
            this.buttonOff.Size = new System.Drawing.Size(75, 23);
            this.buttonOff.TabIndex = 7;
            this.buttonOff.Text = "Close Port";
            this.buttonOff.UseVisualStyleBackColor = true;
            this.buttonOff.Click += new System.EventHandler(this.buttonOff_Click);
            // 
            // buttonTurnOn
            // 
            this.buttonTurnOn.Location = new System.Drawing.Point(9, 188);
            this.buttonTurnOn.Name = "buttonTurnOn";
            this.buttonTurnOn.Size = new System.Drawing.Size(75, 23);
            this.buttonTurnOn.TabIndex = 6;
            this.buttonTurnOn.Text = "Open Port";
            this.buttonTurnOn.UseVisualStyleBackColor = true;
            this.buttonTurnOn.Click += new System.EventHandler(this.buttonTurnOn_Click);
            // 
            // labelStopBit
            // 
            this.labelStopBit.AutoSize = true;
            this.labelStopBit.Location = new System.Drawing.Point(13, 118);
            this.labelStopBit.Name = "labelStopBit";
            this.labelStopBit.Size = new System.Drawing.Size(65, 12);
            this.labelStopBit.TabIndex = 5;
            this.labelStopBit.Text = "Stop Bit：";
            // 
            // comboBoxStopBit
            // 
            this.comboBoxStopBit.Enabled = false;
            this.comboBoxStopBit.FormattingEnabled = true;
            this.comboBoxStopBit.Items.AddRange(new object[] {
            "1.0",
            "1.5",
            "2.0"});
            this.comboBoxStopBit.Location = new System.Drawing.Point(80, 115);
            this.comboBoxStopBit.Name = "comboBoxStopBit";
            this.comboBoxStopBit.Size = new System.Drawing.Size(88, 20);
            this.comboBoxStopBit.TabIndex = 4;
            this.comboBoxStopBit.Text = "1.0";
            // 
            // labelDataBit
            // 
            this.labelDataBit.AutoSize = true;
            this.labelDataBit.Location = new System.Drawing.Point(13, 92);
            this.labelDataBit.Name = "labelDataBit";
            this.labelDataBit.Size = new System.Drawing.Size(65, 12);
            this.labelDataBit.TabIndex = 3;
            this.labelDataBit.Text = "Data Bit：";
            // 
            // comboBoxDataBit
            // 
            this.comboBoxDataBit.Enabled = false;
            this.comboBoxDataBit.FormattingEnabled = true;
            this.comboBoxDataBit.Items.AddRange(new object[] {
            "6",
            "7",
            "8"});
            this.comboBoxDataBit.Location = new System.Drawing.Point(80, 89);
            this.comboBoxDataBit.Name = "comboBoxDataBit";
            this.comboBoxDataBit.Size = new System.Drawing.Size(88, 20);
            this.comboBoxDataBit.TabIndex = 2;
            this.comboBoxDataBit.Text = "8";
            // 
            // labelSerialPort
            // 
            this.labelSerialPort.AutoSize = true;
            this.labelSerialPort.Location = new System.Drawing.Point(37, 35);
            this.labelSerialPort.Name = "labelSerialPort";
            this.labelSerialPort.Size = new System.Drawing.Size(41, 12);
            this.labelSerialPort.TabIndex = 1;
            this.labelSerialPort.Text = "Port：";
            // 
            // comboBoxSerialPort
            // 
            this.comboBoxSerialPort.FormattingEnabled = true;
            this.comboBoxSerialPort.Location = new System.Drawing.Point(80, 32);
            this.comboBoxSerialPort.Name = "comboBoxSerialPort";
            this.comboBoxSerialPort.Size = new System.Drawing.Size(88, 20);
            this.comboBoxSerialPort.TabIndex = 0;
            // 
            // groupBoxBrowse
            // 
            this.groupBoxBrowse.Controls.Add(this.labelDWNBinFileSizeUnit);
            this.groupBoxBrowse.Controls.Add(this.labelDWNBinFileSize);
            this.groupBoxBrowse.Controls.Add(this.textBoxDWNBinFileSize);
            this.groupBoxBrowse.Controls.Add(this.textBoxBrowse);
            this.groupBoxBrowse.Controls.Add(this.buttonBrowse);
            this.groupBoxBrowse.Location = new System.Drawing.Point(197, 51);
            this.groupBoxBrowse.Name = "groupBoxBrowse";
            this.groupBoxBrowse.Size = new System.Drawing.Size(459, 127);
            this.groupBoxBrowse.TabIndex = 1;
            this.groupBoxBrowse.TabStop = false;
            this.groupBoxBrowse.Text = "Open File";
            // 
            // labelDWNBinFileSizeUnit
            // 
            this.labelDWNBinFileSizeUnit.AutoSize = true;
            this.labelDWNBinFileSizeUnit.Location = new System.Drawing.Point(177, 40);
            this.labelDWNBinFileSizeUnit.Name = "labelDWNBinFileSizeUnit";
            this.labelDWNBinFileSizeUnit.Size = new System.Drawing.Size(35, 12);
            this.labelDWNBinFileSizeUnit.TabIndex = 13;
            this.labelDWNBinFileSizeUnit.Text = "Bytes";
            // 
            // labelDWNBinFileSize
            // 
            this.labelDWNBinFileSize.AutoSize = true;
            this.labelDWNBinFileSize.Location = new System.Drawing.Point(14, 40);
            this.labelDWNBinFileSize.Name = "labelDWNBinFileSize";
            this.labelDWNBinFileSize.Size = new System.Drawing.Size(77, 12);
            this.labelDWNBinFileSize.TabIndex = 12;
            this.labelDWNBinFileSize.Text = "File Sizes：";
            // 
            // textBoxDWNBinFileSize
            // 
            this.textBoxDWNBinFileSize.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxDWNBinFileSize.Location = new System.Drawing.Point(81, 35);
            this.textBoxDWNBinFileSize.Name = "textBoxDWNBinFileSize";
            this.textBoxDWNBinFileSize.ReadOnly = true;
            this.textBoxDWNBinFileSize.Size = new System.Drawing.Size(92, 23);
            this.textBoxDWNBinFileSize.TabIndex = 11;
            this.textBoxDWNBinFileSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxBrowse
            // 
            this.textBoxBrowse.Location = new System.Drawing.Point(16, 78);
            this.textBoxBrowse.Name = "textBoxBrowse";
            this.textBoxBrowse.ReadOnly = true;
            this.textBoxBrowse.Size = new System.Drawing.Size(321, 21);
            this.textBoxBrowse.TabIndex = 1;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(366, 76);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 0;
            this.buttonBrowse.Text = "Select File";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // groupBoxProcess
            // 
            this.groupBoxProcess.Controls.Add(this.labelProcess);
            this.groupBoxProcess.Controls.Add(this.buttonUpdateStop);
            this.groupBoxProcess.Controls.Add(this.labelTips);
            this.groupBoxProcess.Controls.Add(this.buttonUpdateStart);
            this.groupBoxProcess.Controls.Add(this.progressBar1);
            this.groupBoxProcess.Location = new System.Drawing.Point(197, 184);
            this.groupBoxProcess.Name = "groupBoxProcess";
            this.groupBoxProcess.Size = new System.Drawing.Size(459, 125);
            this.groupBoxProcess.TabIndex = 2;
            this.groupBoxProcess.TabStop = false;
            this.groupBoxProcess.Text = "Update Progress";
            // 
            // labelProcess
            // 
            this.labelProcess.AutoSize = true;
            this.labelProcess.Location = new System.Drawing.Point(327, 66);
            this.labelProcess.Name = "labelProcess";
            this.labelProcess.Size = new System.Drawing.Size(17, 12);
            this.labelProcess.TabIndex = 4;
            this.labelProcess.Text = "0%";
            this.labelProcess.Visible = false;
            // 
            // buttonUpdateStop
            // 
            this.buttonUpdateStop.Enabled = false;
            this.buttonUpdateStop.Location = new System.Drawing.Point(351, 96);
            this.buttonUpdateStop.Name = "buttonUpdateStop";
            this.buttonUpdateStop.Size = new System.Drawing.Size(102, 23);
            this.buttonUpdateStop.TabIndex = 3;
            this.buttonUpdateStop.Text = "Stop Update";
            this.buttonUpdateStop.UseVisualStyleBackColor = true;
            this.buttonUpdateStop.Click += new System.EventHandler(this.buttonUpdateStop_Click);
            // 
            // labelTips
            // 
            this.labelTips.AutoSize = true;
            this.labelTips.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTips.Location = new System.Drawing.Point(12, 29);
            this.labelTips.Name = "labelTips";
            this.labelTips.Size = new System.Drawing.Size(131, 21);
            this.labelTips.TabIndex = 2;
            this.labelTips.Text = "Update tips";
            this.labelTips.Visible = false;
            // 
            // buttonUpdateStart
            // 
            this.buttonUpdateStart.Enabled = false;
            this.buttonUpdateStart.Location = new System.Drawing.Point(351, 61);
            this.buttonUpdateStart.Name = "buttonUpdateStart";
            this.buttonUpdateStart.Size = new System.Drawing.Size(102, 23);
            this.buttonUpdateStart.TabIndex = 1;
            this.buttonUpdateStart.Text = "Start Update";
            this.buttonUpdateStart.UseVisualStyleBackColor = true;
            this.buttonUpdateStart.Click += new System.EventHandler(this.buttonUpdateStart_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(16, 64);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(305, 18);
            this.progressBar1.TabIndex = 0;
            // 
            // menuStripOption
            // 
            this.menuStripOption.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemOption,
            this.ToolStripMenuItemHelp});
            this.menuStripOption.Location = new System.Drawing.Point(0, 0);
            this.menuStripOption.Name = "menuStripOption";
            this.menuStripOption.Size = new System.Drawing.Size(667, 25);
            this.menuStripOption.TabIndex = 4;
            this.menuStripOption.Text = "menuStrip1";
            // 
            // ToolStripMenuItemOption
            // 
            this.ToolStripMenuItemOption.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemLanguage});
            this.ToolStripMenuItemOption.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemOption.Image")));
            this.ToolStripMenuItemOption.Name = "ToolStripMenuItemOption";
            this.ToolStripMenuItemOption.Size = new System.Drawing.Size(82, 21);
            this.ToolStripMenuItemOption.Text = "Options";
            // 
            // ToolStripMenuItemLanguage
            // 
            this.ToolStripMenuItemLanguage.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemLanguage.Image")));
            this.ToolStripMenuItemLanguage.Name = "ToolStripMenuItemLanguage";
            this.ToolStripMenuItemLanguage.Size = new System.Drawing.Size(133, 22);
            this.ToolStripMenuItemLanguage.Text = "Language";
            // 
            // ToolStripMenuItemHelp
            // 
            this.ToolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VersionToolStripMenuItem});
            this.ToolStripMenuItemHelp.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemHelp.Image")));
            this.ToolStripMenuItemHelp.Name = "ToolStripMenuItemHelp";
            this.ToolStripMenuItemHelp.Size = new System.Drawing.Size(63, 21);
            this.ToolStripMenuItemHelp.Text = "Help";
            // 
            // VersionToolStripMenuItem
            // 
            this.VersionToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("VersionToolStripMenuItem.Image")));
            this.VersionToolStripMenuItem.Name = "VersionToolStripMenuItem";
            this.VersionToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.VersionToolStripMenuItem.Text = "Version";
            this.VersionToolStripMenuItem.Click += new System.EventHandler(this.VersionToolStripMenuItem_Click);
            // 
            // radioButtonCTRL
            // 
            this.radioButtonCTRL.AutoSize = true;
            this.radioButtonCTRL.Location = new System.Drawing.Point(427, 28);
            this.radioButtonCTRL.Name = "radioButtonCTRL";
            this.radioButtonCTRL.Size = new System.Drawing.Size(107, 16);
            this.radioButtonCTRL.TabIndex = 5;
            this.radioButtonCTRL.TabStop = true;
            this.radioButtonCTRL.Text = "Panel Firmware";
            this.radioButtonCTRL.UseVisualStyleBackColor = true;
            // 
            // radioButtonINSIDE
            // 
            this.radioButtonINSIDE.AutoSize = true;
            this.radioButtonINSIDE.Location = new System.Drawing.Point(548, 28);
            this.radioButtonINSIDE.Name = "radioButtonINSIDE";
            this.radioButtonINSIDE.Size = new System.Drawing.Size(107, 16);
            this.radioButtonINSIDE.TabIndex = 6;
            this.radioButtonINSIDE.TabStop = true;
            this.radioButtonINSIDE.Text = "Modem Firmware\r\n";
            this.radioButtonINSIDE.UseVisualStyleBackColor = true;
            // 
            // DianTai
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(667, 332);
            this.Controls.Add(this.radioButtonINSIDE);
            this.Controls.Add(this.radioButtonCTRL);
            this.Controls.Add(this.groupBoxProcess);
            this.Controls.Add(this.groupBoxBrowse);
            this.Controls.Add(this.groupBoxSerialSet);
            this.Controls.Add(this.menuStripOption);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStripOption;
            this.MaximumSize = new System.Drawing.Size(683, 370);
            this.MinimumSize = new System.Drawing.Size(683, 370);
            this.Name = "DianTai";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "valdeRel Update Tool-V001.00.00";
            this.groupBoxSerialSet.ResumeLayout(false);
            this.groupBoxSerialSet.PerformLayout();
            this.groupBoxBrowse.ResumeLayout(false);
            this.groupBoxBrowse.PerformLayout();
            this.groupBoxProcess.ResumeLayout(false);
            this.groupBoxProcess.PerformLayout();
            this.menuStripOption.ResumeLayout(false);
            this.menuStripOption.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.GroupBox groupBoxSerialSet;
        private System.Windows.Forms.Label labelSerialPort;
        /// <summary>
        /// Filled in SerialPortLoad; its text becomes PortName when the port is opened.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxSerialPort;
        private System.Windows.Forms.Label labelStopBit;
        /// <summary>
        /// This box, the data-bit box and the parity box are disabled in the designer, so the port
        /// opens with 8 data bits, one stop bit and no parity.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxStopBit;
        private System.Windows.Forms.Label labelDataBit;
        private System.Windows.Forms.ComboBox comboBoxDataBit;
        private System.Windows.Forms.GroupBox groupBoxBrowse;
        private System.Windows.Forms.GroupBox groupBoxProcess;
        private System.Windows.Forms.Button buttonOff;
        private System.Windows.Forms.Button buttonTurnOn;
        private System.Windows.Forms.TextBox textBoxBrowse;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Button buttonUpdateStart;
        /// <summary>
        /// Its Maximum is set per file in buttonBrowse_Click, rounded up to a multiple of 512.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label labelBaudRate;
        private System.Windows.Forms.ComboBox comboBoxBaudRate;
        private System.Windows.Forms.Label labelParity;
        private System.Windows.Forms.ComboBox comboBoxParity;
        private System.Windows.Forms.Label labelSerialStatus;
        private System.Windows.Forms.MenuStrip menuStripOption;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOption;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLanguage;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHelp;
        /// <summary>
        /// Written by the send thread and read by the receive thread at the same time during an
        /// update.
        /// </summary>
        private System.IO.Ports.SerialPort serialPortx;
        private System.Windows.Forms.Label labelDWNBinFileSizeUnit;
        private System.Windows.Forms.Label labelDWNBinFileSize;
        private System.Windows.Forms.TextBox textBoxDWNBinFileSize;
        private System.Windows.Forms.ToolStripMenuItem VersionToolStripMenuItem;
        /// <summary>
        /// Shows the connect and update status, and is hidden again on finish or stop.
        /// </summary>
        private System.Windows.Forms.Label labelTips;
        /// <summary>
        /// Panel mode takes .upg files and sends 256-byte packets with a plain byte-sum checksum.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonCTRL;
        /// <summary>
        /// Modem mode takes .dwn files, waits for the "into boot" text, and sends 512-byte packets
        /// with an XOR checksum and a trailer byte.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonINSIDE;
        private System.Windows.Forms.Button buttonUpdateStop;
        /// <summary>
        /// Hidden in the designer, so the percent text written to it is seen only if it is made
        /// visible.
        /// </summary>
        private System.Windows.Forms.Label labelProcess;
    }
}
