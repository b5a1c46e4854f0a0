namespace appSignFastClientCSharp
{
    partial class frmVisorPdf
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
            this.pnlPaginas = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // pnlPaginas
            // 
            this.pnlPaginas.AutoScroll = true;
            this.pnlPaginas.BackColor = System.Drawing.Color.Gray;
            this.pnlPaginas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPaginas.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlPaginas.Name = "pnlPaginas";
            this.pnlPaginas.TabIndex = 0;
            this.pnlPaginas.WrapContents = false;
            // 
            // frmVisorPdf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(850, 700);
            this.Controls.Add(this.pnlPaginas);
            this.Name = "frmVisorPdf";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Visor PDF";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel pnlPaginas;
    }
}
