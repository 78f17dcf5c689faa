/*
 * Modal dialog that asks for a folder or file name. The constructor builds the controls and takes
 * the owner's language before InitializeForm runs. ShowModal then picks caption and label texts by
 * message code for the dialog type, and the caller reads InputName after it returns. OK and Cancel
 * close the dialog through their DialogResult values, and Enter and Esc reach them as the accept
 * and cancel buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace KnowledgeFileManager
{
    /// <summary>
    /// フォルダ名・ファイル名の入力ダイアログ
    /// </summary>
    public class FormInputName : FormBase
    {
        public enum DialogType
        {
            InputFolderName, InputFileName
        }

        private Label lblName;
        private TextBox txtName;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// 入力された名前
        /// </summary>
        public string InputName
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }

        public FormInputName( FormBase parentForm )
        {
            InitializeComponent();
            ParentForm = parentForm;
            Language = ParentForm.Language;
            InitializeForm( this );
        }

        /// <summary>
        /// 種類に合わせたタイトルとラベルでダイアログを表示する
        /// </summary>
        public DialogResult ShowModal( DialogType dialogType )
        {
            // Any value other than InputFolderName, including InputFileName, takes the file-name
            // captions.
            if ( dialogType == DialogType.InputFolderName )
            {
                Text = GetMessage( "I0003" );
                lblName.Text = GetMessage( "I0004" );
            }
            else
            {
                Text = GetMessage( "I0005" );
                lblName.Text = GetMessage( "I0006" );
            }

            return ShowDialog( ParentForm );
        }

        private void InitializeComponent()
        {
            lblName = new Label();
            txtName = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // lblName
            // 
            lblName.AutoSize = true;
            lblName.Location = new Point( 12, 15 );
            lblName.Name = "lblName";
            lblName.Size = new Size( 35, 12 );
            lblName.TabIndex = 0;
            lblName.Text = "label1";
            // 
            // txtName
            // 
            txtName.Location = new Point( 14, 35 );
            txtName.Name = "txtName";
            txtName.Size = new Size( 330, 19 );
            txtName.TabIndex = 1;
            // 
            // btnOK
            // 
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point( 168, 68 );
            btnOK.Name = "btnOK";
            btnOK.Size = new Size( 85, 28 );
            btnOK.TabIndex = 2;
            btnOK.Text = "button1";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point( 259, 68 );
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size( 85, 28 );
            btnCancel.TabIndex = 3;
            btnCancel.Text = "button2";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormInputName
            // 
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleDimensions = new SizeF( 6F, 12F );
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size( 358, 108 );
            Controls.Add( lblName );
            Controls.Add( txtName );
            Controls.Add( btnOK );
            Controls.Add( btnCancel );
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormInputName";
            StartPosition = FormStartPosition.CenterParent;
            Text = "FormInputName";
            ResumeLayout( false );
            PerformLayout();
        }
    }
}
