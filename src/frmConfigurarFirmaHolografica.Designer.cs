namespace appSignFastClientCSharp
{
    partial class frmConfigurarFirmaHolografica
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkAdicionarFirmaHolografica = new System.Windows.Forms.CheckBox();
            this.lblRazon = new System.Windows.Forms.Label();
            this.txtRazon = new System.Windows.Forms.TextBox();
            this.lblPagina = new System.Windows.Forms.Label();
            this.cboPagina = new System.Windows.Forms.ComboBox();
            this.lblPosicionX = new System.Windows.Forms.Label();
            this.nudPosicionX = new System.Windows.Forms.NumericUpDown();
            this.lblPosicionY = new System.Windows.Forms.Label();
            this.nudPosicionY = new System.Windows.Forms.NumericUpDown();
            this.lblImagen = new System.Windows.Forms.Label();
            this.txtRutaImagen = new System.Windows.Forms.TextBox();
            this.btnSeleccionarImagen = new System.Windows.Forms.Button();
            this.btnAceptar = new System.Windows.Forms.Button();
            this.dlgImagen = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.nudPosicionX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPosicionY)).BeginInit();
            this.SuspendLayout();
            // 
            // chkAdicionarFirmaHolografica
            // 
            this.chkAdicionarFirmaHolografica.AutoSize = true;
            this.chkAdicionarFirmaHolografica.Location = new System.Drawing.Point(12, 12);
            this.chkAdicionarFirmaHolografica.Name = "chkAdicionarFirmaHolografica";
            this.chkAdicionarFirmaHolografica.TabIndex = 0;
            this.chkAdicionarFirmaHolografica.Text = "Adicionar firma holográfica";
            // 
            // lblRazon
            // 
            this.lblRazon.AutoSize = true;
            this.lblRazon.Location = new System.Drawing.Point(12, 44);
            this.lblRazon.Name = "lblRazon";
            this.lblRazon.Text = "Razón:";
            // 
            // txtRazon
            // 
            this.txtRazon.Location = new System.Drawing.Point(100, 41);
            this.txtRazon.Name = "txtRazon";
            this.txtRazon.Size = new System.Drawing.Size(250, 20);
            this.txtRazon.TabIndex = 1;
            // 
            // lblPagina
            // 
            this.lblPagina.AutoSize = true;
            this.lblPagina.Location = new System.Drawing.Point(12, 74);
            this.lblPagina.Name = "lblPagina";
            this.lblPagina.Text = "Página:";
            // 
            // cboPagina
            // 
            this.cboPagina.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPagina.Items.AddRange(new object[] {
            "PRIMERA",
            "ULTIMA"});
            this.cboPagina.Location = new System.Drawing.Point(100, 71);
            this.cboPagina.Name = "cboPagina";
            this.cboPagina.Size = new System.Drawing.Size(120, 21);
            this.cboPagina.TabIndex = 2;
            // 
            // lblPosicionX
            // 
            this.lblPosicionX.AutoSize = true;
            this.lblPosicionX.Location = new System.Drawing.Point(12, 104);
            this.lblPosicionX.Name = "lblPosicionX";
            this.lblPosicionX.Text = "Posición X:";
            // 
            // nudPosicionX
            // 
            this.nudPosicionX.Location = new System.Drawing.Point(100, 101);
            this.nudPosicionX.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudPosicionX.Name = "nudPosicionX";
            this.nudPosicionX.Size = new System.Drawing.Size(80, 20);
            this.nudPosicionX.TabIndex = 3;
            // 
            // lblPosicionY
            // 
            this.lblPosicionY.AutoSize = true;
            this.lblPosicionY.Location = new System.Drawing.Point(190, 104);
            this.lblPosicionY.Name = "lblPosicionY";
            this.lblPosicionY.Text = "Posición Y:";
            // 
            // nudPosicionY
            // 
            this.nudPosicionY.Location = new System.Drawing.Point(270, 101);
            this.nudPosicionY.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudPosicionY.Name = "nudPosicionY";
            this.nudPosicionY.Size = new System.Drawing.Size(80, 20);
            this.nudPosicionY.TabIndex = 4;
            // 
            // lblImagen
            // 
            this.lblImagen.AutoSize = true;
            this.lblImagen.Location = new System.Drawing.Point(12, 134);
            this.lblImagen.Name = "lblImagen";
            this.lblImagen.Text = "Imagen:";
            // 
            // txtRutaImagen
            // 
            this.txtRutaImagen.Location = new System.Drawing.Point(100, 131);
            this.txtRutaImagen.Name = "txtRutaImagen";
            this.txtRutaImagen.ReadOnly = true;
            this.txtRutaImagen.Size = new System.Drawing.Size(215, 20);
            this.txtRutaImagen.TabIndex = 5;
            // 
            // btnSeleccionarImagen
            // 
            this.btnSeleccionarImagen.Location = new System.Drawing.Point(320, 129);
            this.btnSeleccionarImagen.Name = "btnSeleccionarImagen";
            this.btnSeleccionarImagen.Size = new System.Drawing.Size(30, 23);
            this.btnSeleccionarImagen.TabIndex = 6;
            this.btnSeleccionarImagen.Text = "...";
            this.btnSeleccionarImagen.Click += new System.EventHandler(this.btnSeleccionarImagen_Click);
            // 
            // btnAceptar
            // 
            this.btnAceptar.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAceptar.Location = new System.Drawing.Point(270, 166);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new System.Drawing.Size(80, 25);
            this.btnAceptar.TabIndex = 7;
            this.btnAceptar.Text = "Aceptar";
            // 
            // dlgImagen
            // 
            this.dlgImagen.Filter = "Imágenes|*.png;*.jpg;*.jpeg;*.bmp";
            // 
            // frmConfigurarFirmaHolografica
            // 
            this.AcceptButton = this.btnAceptar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 203);
            this.Controls.Add(this.chkAdicionarFirmaHolografica);
            this.Controls.Add(this.lblRazon);
            this.Controls.Add(this.txtRazon);
            this.Controls.Add(this.lblPagina);
            this.Controls.Add(this.cboPagina);
            this.Controls.Add(this.lblPosicionX);
            this.Controls.Add(this.nudPosicionX);
            this.Controls.Add(this.lblPosicionY);
            this.Controls.Add(this.nudPosicionY);
            this.Controls.Add(this.lblImagen);
            this.Controls.Add(this.txtRutaImagen);
            this.Controls.Add(this.btnSeleccionarImagen);
            this.Controls.Add(this.btnAceptar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmConfigurarFirmaHolografica";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configurar firma holográfica";
            ((System.ComponentModel.ISupportInitialize)(this.nudPosicionX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPosicionY)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkAdicionarFirmaHolografica;
        private System.Windows.Forms.Label lblRazon;
        private System.Windows.Forms.TextBox txtRazon;
        private System.Windows.Forms.Label lblPagina;
        private System.Windows.Forms.ComboBox cboPagina;
        private System.Windows.Forms.Label lblPosicionX;
        private System.Windows.Forms.NumericUpDown nudPosicionX;
        private System.Windows.Forms.Label lblPosicionY;
        private System.Windows.Forms.NumericUpDown nudPosicionY;
        private System.Windows.Forms.Label lblImagen;
        private System.Windows.Forms.TextBox txtRutaImagen;
        private System.Windows.Forms.Button btnSeleccionarImagen;
        private System.Windows.Forms.Button btnAceptar;
        private System.Windows.Forms.OpenFileDialog dlgImagen;
    }
}
