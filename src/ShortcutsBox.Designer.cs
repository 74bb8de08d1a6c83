using System.ComponentModel;

namespace Leap.Timesheet.Providers
{
    partial class ShortcutsBox
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Leap.Timesheet.Providers.ShortcutsBox));
            this.richTextBox2 = new System.Windows.Forms.RichTextBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.lbKeys = new System.Windows.Forms.Label();
            this.lbOperations = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // richTextBox2
            // 
            this.richTextBox2.Location = new System.Drawing.Point(116, 31);
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.ReadOnly = true;
            this.richTextBox2.Size = new System.Drawing.Size(156, 135);
            this.richTextBox2.TabIndex = 5;
            this.richTextBox2.Text = resources.GetString("richTextBox2.Text");
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(12, 31);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(85, 135);
            this.richTextBox1.TabIndex = 4;
            this.richTextBox1.Text = "Insert\t          \nEquals (=)         \nControl+=         \nControl+D         \nTab\t          \nShift+Tab          \nControl+S          \nControl+S          \nControl+F          \nControl+F    " +
                "      ";
            // 
            // lbKeys
            // 
            this.lbKeys.AutoSize = true;
            this.lbKeys.Location = new System.Drawing.Point(10, 12);
            this.lbKeys.Name = "lbKeys";
            this.lbKeys.Size = new System.Drawing.Size(33, 13);
            this.lbKeys.TabIndex = 6;
            this.lbKeys.Text = "Keys:";
            // 
            // lbOperations
            // 
            this.lbOperations.AutoSize = true;
            this.lbOperations.Location = new System.Drawing.Point(116, 13);
            this.lbOperations.Name = "lbOperations";
            this.lbOperations.Size = new System.Drawing.Size(61, 13);
            this.lbOperations.TabIndex = 7;
            this.lbOperations.Text = "Operations:";
            // 
            // ShortcutsBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 178);
            this.Controls.Add(this.lbOperations);
            this.Controls.Add(this.lbKeys);
            this.Controls.Add(this.richTextBox2);
            this.Controls.Add(this.richTextBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShortcutsBox";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Help for Shortcut Keys";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.RichTextBox richTextBox2;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label lbKeys;
        private System.Windows.Forms.Label lbOperations;
    }
}
