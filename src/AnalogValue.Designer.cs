namespace NorvoLix
{
    partial class AnalogValue
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbItem;
        private System.Windows.Forms.Label lbUm;
        private System.Windows.Forms.TextBox tbVal;
        private System.Windows.Forms.TextBox tbDesc;
        private ColorSlider.ColorSlider slider;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbItem = new System.Windows.Forms.GroupBox();
            this.slider = new ColorSlider.ColorSlider();
            this.lbUm = new System.Windows.Forms.Label();
            this.tbVal = new System.Windows.Forms.TextBox();
            this.tbDesc = new System.Windows.Forms.TextBox();
            this.gbItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbItem
            // 
            this.gbItem.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.gbItem.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbItem.Controls.Add(this.slider);
            this.gbItem.Controls.Add(this.lbUm);
            this.gbItem.Controls.Add(this.tbVal);
            this.gbItem.Controls.Add(this.tbDesc);
            this.gbItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbItem.Location = new System.Drawing.Point(3, 3);
            this.gbItem.Name = "gbItem";
            this.gbItem.Size = new System.Drawing.Size(154, 172);
            this.gbItem.TabIndex = 0;
            this.gbItem.TabStop = false;
            this.gbItem.Text = "Item";
            // 
            // slider
            // 
            this.slider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.slider.BackColor = System.Drawing.Color.Transparent;
            this.slider.BarPenColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(87)))), ((int)(((byte)(94)))), ((int)(((byte)(110)))));
            this.slider.BarPenColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(60)))), ((int)(((byte)(74)))));
            this.slider.BorderRoundRectSize = new System.Drawing.Size(4, 4);
            this.slider.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(56)))), ((int)(((byte)(152)))));
            this.slider.ElapsedPenColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(99)))), ((int)(((byte)(130)))), ((int)(((byte)(208)))));
            this.slider.ElapsedPenColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(95)))), ((int)(((byte)(140)))), ((int)(((byte)(180)))));
            this.slider.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.slider.ForeColor = System.Drawing.Color.White;
            this.slider.LargeChange = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.slider.Location = new System.Drawing.Point(9, 65);
            this.slider.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.slider.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.slider.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.slider.Name = "slider";
            this.slider.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.slider.ScaleDivisions = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.slider.ScaleSubDivisions = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.slider.ShowDivisionsText = false;
            this.slider.ShowSmallScale = false;
            this.slider.Size = new System.Drawing.Size(30, 96);
            this.slider.SmallChange = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.slider.TabIndex = 3;
            this.slider.Text = "colorSlider1";
            this.slider.ThumbInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(56)))), ((int)(((byte)(152)))));
            this.slider.ThumbPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(56)))), ((int)(((byte)(152)))));
            this.slider.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.slider.ThumbSize = new System.Drawing.Size(10, 10);
            this.slider.TickAdd = 0F;
            this.slider.TickColor = System.Drawing.Color.White;
            this.slider.TickDivide = 0F;
            this.slider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.slider.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.slider.Scroll += new System.Windows.Forms.ScrollEventHandler(this.slider_Scroll);
            // 
            // lbUm
            // 
            this.lbUm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbUm.AutoSize = true;
            this.lbUm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbUm.Location = new System.Drawing.Point(129, 148);
            this.lbUm.Name = "lbUm";
            this.lbUm.Size = new System.Drawing.Size(18, 13);
            this.lbUm.TabIndex = 2;
            this.lbUm.Text = "°C";
            // 
            // tbVal
            // 
            this.tbVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tbVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbVal.Location = new System.Drawing.Point(76, 145);
            this.tbVal.Name = "tbVal";
            this.tbVal.Size = new System.Drawing.Size(46, 20);
            this.tbVal.TabIndex = 1;
            this.tbVal.TextChanged += new System.EventHandler(this.tbVal_TextChanged);
            this.tbVal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbVal_KeyPress);
            // 
            // tbDesc
            // 
            this.tbDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbDesc.Location = new System.Drawing.Point(7, 16);
            this.tbDesc.Multiline = true;
            this.tbDesc.Name = "tbDesc";
            this.tbDesc.ReadOnly = true;
            this.tbDesc.Size = new System.Drawing.Size(140, 41);
            this.tbDesc.TabIndex = 0;
            this.tbDesc.TabStop = false;
            // 
            // AnalogValue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbItem);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AnalogValue";
            this.Size = new System.Drawing.Size(160, 178);
            this.gbItem.ResumeLayout(false);
            this.gbItem.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
