/*
 * About box that fills its two labels from the AssemblyProduct attribute and the version of the
 * assembly that contains this form, and uses the product name as the window caption; OK closes it
 * as both accept button and DialogResult.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace KnowledgeFileManager
{
    /// <summary>
    /// バージョン情報
    /// </summary>
    public class FormVersion : Form
    {
        private Label lblProduct;
        private Label lblVersion;
        private Button btnOK;

        public FormVersion()
        {
            InitializeComponent();

            // 自アセンブリの製品名とバージョン
            Assembly asm = typeof( FormVersion ).Assembly;
            lblProduct.Text = ((AssemblyProductAttribute)Attribute.GetCustomAttribute( asm, typeof( AssemblyProductAttribute ) )).Product;
            lblVersion.Text = "Version " + asm.GetName().Version.ToString();
            Text = lblProduct.Text;
        }

        private void InitializeComponent()
        {
            lblProduct = new Label();
            lblVersion = new Label();
            btnOK = new Button();
            SuspendLayout();
            // 
            // lblProduct
            // 
            lblProduct.AutoSize = true;
            lblProduct.Location = new Point( 12, 15 );
            lblProduct.Name = "lblProduct";
            lblProduct.TabIndex = 0;
            // 
            // lblVersion
            // 
            lblVersion.AutoSize = true;
            lblVersion.Location = new Point( 12, 38 );
            lblVersion.Name = "lblVersion";
            lblVersion.TabIndex = 1;
            // 
            // btnOK
            // 
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point( 187, 68 );
            btnOK.Name = "btnOK";
            btnOK.Size = new Size( 85, 28 );
            btnOK.TabIndex = 2;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // FormVersion
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF( 6F, 12F );
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size( 284, 108 );
            Controls.Add( lblProduct );
            Controls.Add( lblVersion );
            Controls.Add( btnOK );
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormVersion";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout( false );
            PerformLayout();
        }
    }
}
