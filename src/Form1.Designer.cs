namespace RalveNex
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            loggerDialog = new RichTextBox();
            panelLeft = new Panel();
            exitBtn = new FontAwesome.Sharp.IconButton();
            panel2 = new Panel();
            pictureBox1 = new PictureBox();
            panel1 = new Panel();
            copySerial = new FontAwesome.Sharp.IconButton();
            copyTurpialToken = new FontAwesome.Sharp.IconButton();
            label6 = new Label();
            turpialToken = new TextBox();
            label5 = new Label();
            statusTurpialInput = new TextBox();
            closeCOM = new FontAwesome.Sharp.IconButton();
            label4 = new Label();
            statusInput = new TextBox();
            serialInput = new TextBox();
            vatInput = new TextBox();
            label3 = new Label();
            label2 = new Label();
            reloadCOM = new FontAwesome.Sharp.IconButton();
            connectCOM = new FontAwesome.Sharp.IconButton();
            comboBoxPrinter = new ComboBox();
            label1 = new Label();
            comboBoxCOM = new ComboBox();
            labelCOM = new Label();
            panelLeft.SuspendLayout();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // loggerDialog
            // 
            loggerDialog.BackColor = Color.DimGray;
            loggerDialog.BorderStyle = BorderStyle.None;
            loggerDialog.Dock = DockStyle.Bottom;
            loggerDialog.Location = new Point(0, 438);
            loggerDialog.Name = "loggerDialog";
            loggerDialog.Size = new Size(671, 123);
            loggerDialog.TabIndex = 0;
            loggerDialog.Text = "";
            // 
            // panelLeft
            // 
            panelLeft.BackColor = Color.Black;
            panelLeft.Controls.Add(exitBtn);
            panelLeft.Controls.Add(panel2);
            panelLeft.Dock = DockStyle.Left;
            panelLeft.Location = new Point(0, 0);
            panelLeft.Name = "panelLeft";
            panelLeft.Size = new Size(243, 561);
            panelLeft.TabIndex = 1;
            // 
            // exitBtn
            // 
            exitBtn.BackColor = Color.FromArgb(255, 128, 0);
            exitBtn.BackgroundImageLayout = ImageLayout.None;
            exitBtn.Cursor = Cursors.Hand;
            exitBtn.Dock = DockStyle.Top;
            exitBtn.FlatAppearance.BorderSize = 0;
            exitBtn.FlatAppearance.MouseDownBackColor = Color.FromArgb(64, 64, 64);
            exitBtn.FlatStyle = FlatStyle.Flat;
            exitBtn.Font = new Font("Verdana", 10F, FontStyle.Bold, GraphicsUnit.Point);
            exitBtn.ForeColor = Color.White;
            exitBtn.IconChar = FontAwesome.Sharp.IconChar.Xmark;
            exitBtn.IconColor = Color.White;
            exitBtn.IconFont = FontAwesome.Sharp.IconFont.Auto;
            exitBtn.IconSize = 24;
            exitBtn.Location = new Point(0, 109);
            exitBtn.Name = "exitBtn";
            exitBtn.Size = new Size(243, 52);
            exitBtn.TabIndex = 2;
            exitBtn.Text = "Salir";
            exitBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            exitBtn.UseVisualStyleBackColor = false;
            exitBtn.Click += exitBtn_Click;
            // 
            // panel2
            // 
            panel2.Controls.Add(pictureBox1);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(243, 109);
            panel2.TabIndex = 0;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Properties.Resources.logo_dark;
            pictureBox1.Location = new Point(29, 12);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(170, 70);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            panel1.Controls.Add(copySerial);
            panel1.Controls.Add(copyTurpialToken);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(turpialToken);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(statusTurpialInput);
            panel1.Controls.Add(closeCOM);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(statusInput);
            panel1.Controls.Add(serialInput);
            panel1.Controls.Add(vatInput);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(reloadCOM);
            panel1.Controls.Add(connectCOM);
            panel1.Controls.Add(comboBoxPrinter);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(comboBoxCOM);
            panel1.Controls.Add(labelCOM);
            panel1.Controls.Add(loggerDialog);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(243, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(671, 561);
            panel1.TabIndex = 2;
            // 
            // copySerial
            // 
            copySerial.FlatAppearance.BorderSize = 0;
            copySerial.FlatStyle = FlatStyle.Flat;
            copySerial.Font = new Font("Verdana", 12F, FontStyle.Bold, GraphicsUnit.Point);
            copySerial.IconChar = FontAwesome.Sharp.IconChar.Clipboard;
            copySerial.IconColor = Color.Black;
            copySerial.IconFont = FontAwesome.Sharp.IconFont.Auto;
            copySerial.IconSize = 15;
            copySerial.Location = new Point(644, 48);
            copySerial.Name = "copySerial";
            copySerial.RightToLeft = RightToLeft.No;
            copySerial.Size = new Size(21, 25);
            copySerial.TabIndex = 19;
            copySerial.TextImageRelation = TextImageRelation.ImageAboveText;
            copySerial.UseVisualStyleBackColor = true;
            copySerial.Click += copySerial_Click;
            // 
            // copyTurpialToken
            // 
            copyTurpialToken.Font = new Font("Verdana", 12F, FontStyle.Bold, GraphicsUnit.Point);
            copyTurpialToken.IconChar = FontAwesome.Sharp.IconChar.Clipboard;
            copyTurpialToken.IconColor = Color.Black;
            copyTurpialToken.IconFont = FontAwesome.Sharp.IconFont.Auto;
            copyTurpialToken.IconSize = 20;
            copyTurpialToken.Location = new Point(192, 284);
            copyTurpialToken.Name = "copyTurpialToken";
            copyTurpialToken.RightToLeft = RightToLeft.No;
            copyTurpialToken.Size = new Size(299, 54);
            copyTurpialToken.TabIndex = 18;
            copyTurpialToken.Text = "Copiar Token";
            copyTurpialToken.TextImageRelation = TextImageRelation.ImageAboveText;
            copyTurpialToken.UseVisualStyleBackColor = true;
            copyTurpialToken.Click += copyTurpialToken_Click;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Verdana", 20.25F, FontStyle.Bold, GraphicsUnit.Point);
            label6.Location = new Point(236, 201);
            label6.Name = "label6";
            label6.Size = new Size(220, 32);
            label6.TabIndex = 17;
            label6.Text = "Turpial Token";
            // 
            // turpialToken
            // 
            turpialToken.BackColor = Color.LightSalmon;
            turpialToken.Font = new Font("Verdana", 16F, FontStyle.Bold, GraphicsUnit.Point);
            turpialToken.ForeColor = Color.Black;
            turpialToken.Location = new Point(6, 245);
            turpialToken.Name = "turpialToken";
            turpialToken.ReadOnly = true;
            turpialToken.Size = new Size(662, 33);
            turpialToken.TabIndex = 16;
            turpialToken.Text = "Esperando Conexion...";
            turpialToken.TextAlign = HorizontalAlignment.Center;
            turpialToken.TextChanged += textBox1_TextChanged;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(486, 133);
            label5.Name = "label5";
            label5.Size = new Size(142, 15);
            label5.TabIndex = 15;
            label5.Text = "Conexion con NorviRa";
            // 
            // statusTurpialInput
            // 
            statusTurpialInput.BackColor = Color.DarkSeaGreen;
            statusTurpialInput.Font = new Font("Verdana", 8F, FontStyle.Bold, GraphicsUnit.Point);
            statusTurpialInput.ForeColor = Color.White;
            statusTurpialInput.Location = new Point(460, 151);
            statusTurpialInput.Name = "statusTurpialInput";
            statusTurpialInput.ReadOnly = true;
            statusTurpialInput.Size = new Size(182, 20);
            statusTurpialInput.TabIndex = 14;
            statusTurpialInput.Text = "Esperando Conexion...";
            statusTurpialInput.TextAlign = HorizontalAlignment.Center;
            // 
            // closeCOM
            // 
            closeCOM.Enabled = false;
            closeCOM.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point);
            closeCOM.ForeColor = Color.Red;
            closeCOM.IconChar = FontAwesome.Sharp.IconChar.X;
            closeCOM.IconColor = Color.Black;
            closeCOM.IconFont = FontAwesome.Sharp.IconFont.Auto;
            closeCOM.IconSize = 10;
            closeCOM.Location = new Point(172, 138);
            closeCOM.Name = "closeCOM";
            closeCOM.Size = new Size(213, 36);
            closeCOM.TabIndex = 13;
            closeCOM.Text = "Desconectar";
            closeCOM.TextImageRelation = TextImageRelation.ImageAboveText;
            closeCOM.UseVisualStyleBackColor = true;
            closeCOM.Click += closeCOM_Click;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(486, 78);
            label4.Name = "label4";
            label4.Size = new Size(137, 15);
            label4.TabIndex = 12;
            label4.Text = "Conexion con Impresora";
            // 
            // statusInput
            // 
            statusInput.BackColor = Color.DarkOliveGreen;
            statusInput.Font = new Font("Verdana", 8F, FontStyle.Bold, GraphicsUnit.Point);
            statusInput.ForeColor = Color.White;
            statusInput.Location = new Point(460, 96);
            statusInput.Name = "statusInput";
            statusInput.ReadOnly = true;
            statusInput.Size = new Size(182, 20);
            statusInput.TabIndex = 11;
            statusInput.Text = "Esperando Conexion...";
            statusInput.TextAlign = HorizontalAlignment.Center;
            // 
            // serialInput
            // 
            serialInput.Location = new Point(541, 49);
            serialInput.Name = "serialInput";
            serialInput.ReadOnly = true;
            serialInput.Size = new Size(101, 23);
            serialInput.TabIndex = 10;
            // 
            // vatInput
            // 
            vatInput.Location = new Point(541, 13);
            vatInput.Name = "vatInput";
            vatInput.ReadOnly = true;
            vatInput.Size = new Size(101, 23);
            vatInput.TabIndex = 9;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(500, 52);
            label3.Name = "label3";
            label3.Size = new Size(38, 15);
            label3.TabIndex = 8;
            label3.Text = "Serial:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(500, 16);
            label2.Name = "label2";
            label2.Size = new Size(35, 15);
            label2.TabIndex = 7;
            label2.Text = "R.I.F.:";
            // 
            // reloadCOM
            // 
            reloadCOM.FlatAppearance.BorderSize = 0;
            reloadCOM.FlatStyle = FlatStyle.Flat;
            reloadCOM.IconChar = FontAwesome.Sharp.IconChar.Rotate;
            reloadCOM.IconColor = Color.Black;
            reloadCOM.IconFont = FontAwesome.Sharp.IconFont.Auto;
            reloadCOM.IconSize = 20;
            reloadCOM.Location = new Point(391, 12);
            reloadCOM.Name = "reloadCOM";
            reloadCOM.Size = new Size(39, 23);
            reloadCOM.TabIndex = 6;
            reloadCOM.UseVisualStyleBackColor = true;
            reloadCOM.Click += reloadCOM_Click;
            // 
            // connectCOM
            // 
            connectCOM.Font = new Font("Verdana", 12F, FontStyle.Bold, GraphicsUnit.Point);
            connectCOM.IconChar = FontAwesome.Sharp.IconChar.Plug;
            connectCOM.IconColor = Color.Black;
            connectCOM.IconFont = FontAwesome.Sharp.IconFont.Auto;
            connectCOM.IconSize = 20;
            connectCOM.Location = new Point(172, 78);
            connectCOM.Name = "connectCOM";
            connectCOM.Size = new Size(213, 54);
            connectCOM.TabIndex = 5;
            connectCOM.Text = "Conectar";
            connectCOM.TextImageRelation = TextImageRelation.ImageAboveText;
            connectCOM.UseVisualStyleBackColor = true;
            connectCOM.Click += connectCOM_Click;
            // 
            // comboBoxPrinter
            // 
            comboBoxPrinter.DisplayMember = "0";
            comboBoxPrinter.FormattingEnabled = true;
            comboBoxPrinter.Items.AddRange(new object[] { "The Factory HKA" });
            comboBoxPrinter.Location = new Point(172, 49);
            comboBoxPrinter.Name = "comboBoxPrinter";
            comboBoxPrinter.Size = new Size(213, 23);
            comboBoxPrinter.TabIndex = 4;
            comboBoxPrinter.Text = "The Factory HKA";
            comboBoxPrinter.ValueMember = "0";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(30, 52);
            label1.Name = "label1";
            label1.Size = new Size(120, 15);
            label1.TabIndex = 3;
            label1.Text = "Modelo de Impresora";
            // 
            // comboBoxCOM
            // 
            comboBoxCOM.FormattingEnabled = true;
            comboBoxCOM.Location = new Point(172, 12);
            comboBoxCOM.Name = "comboBoxCOM";
            comboBoxCOM.Size = new Size(213, 23);
            comboBoxCOM.TabIndex = 2;
            // 
            // labelCOM
            // 
            labelCOM.AutoSize = true;
            labelCOM.Location = new Point(30, 15);
            labelCOM.Name = "labelCOM";
            labelCOM.Size = new Size(136, 15);
            labelCOM.TabIndex = 1;
            labelCOM.Text = "Seleccionar Puerto COM";
            // 
            // Form1
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(914, 561);
            Controls.Add(panel1);
            Controls.Add(panelLeft);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MaximumSize = new Size(930, 600);
            MdiChildrenMinimizedAnchorBottom = false;
            MinimumSize = new Size(930, 600);
            Name = "Form1";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Virtual APP - Document Printers";
            Load += Form1_Load;
            panelLeft.ResumeLayout(false);
            panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }

        private RichTextBox loggerDialog;
        private Panel panelLeft;
        private Panel panel1;
        private Panel panel2;
        private PictureBox pictureBox1;
        private FontAwesome.Sharp.IconButton connectCOM;
        private FontAwesome.Sharp.IconButton exitBtn;
        private Label labelCOM;
        private ComboBox comboBoxPrinter;
        private Label label1;
        private ComboBox comboBoxCOM;
        private FontAwesome.Sharp.IconButton reloadCOM;
        private Label label2;
        private FontAwesome.Sharp.IconButton closeCOM;
        private Label label4;
        private TextBox statusInput;
        private TextBox serialInput;
        private TextBox vatInput;
        private Label label3;
        private Label label5;
        private TextBox statusTurpialInput;
        private Label label6;
        private TextBox turpialToken;
        private FontAwesome.Sharp.IconButton copyTurpialToken;
        private FontAwesome.Sharp.IconButton copySerial;
    }
}
