namespace Statki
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panelPlanszy = new System.Windows.Forms.Panel();
            this.addShipButton = new System.Windows.Forms.Button();
            this.changePhaseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // panelPlanszy
            // 
            this.panelPlanszy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPlanszy.Location = new System.Drawing.Point(1, 2);
            this.panelPlanszy.Name = "panelPlanszy";
            this.panelPlanszy.Size = new System.Drawing.Size(794, 389);
            this.panelPlanszy.TabIndex = 0;
            // 
            // addShipButton
            // 
            this.addShipButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addShipButton.Location = new System.Drawing.Point(12, 397);
            this.addShipButton.Name = "addShipButton";
            this.addShipButton.Size = new System.Drawing.Size(85, 30);
            this.addShipButton.TabIndex = 1;
            this.addShipButton.Text = "Add Ship";
            this.addShipButton.UseVisualStyleBackColor = true;
            this.addShipButton.Click += new System.EventHandler(this.AddShipButton_Click);
            // 
            // changePhaseButton
            // 
            this.changePhaseButton.Location = new System.Drawing.Point(12, 434);
            this.changePhaseButton.Name = "changePhaseButton";
            this.changePhaseButton.Size = new System.Drawing.Size(85, 30);
            this.changePhaseButton.TabIndex = 2;
            this.changePhaseButton.Text = "Start Game";
            this.changePhaseButton.UseVisualStyleBackColor = true;
            this.changePhaseButton.Click += new System.EventHandler(this.ChangePhaseButton_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 476);
            this.Controls.Add(this.changePhaseButton);
            this.Controls.Add(this.addShipButton);
            this.Controls.Add(this.panelPlanszy);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelPlanszy;
        private System.Windows.Forms.Button addShipButton;
        private System.Windows.Forms.Button changePhaseButton;
    }
}
