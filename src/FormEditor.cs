/*
 * Shows a dialog that collects a report's title, description, list choices, dates and completion
 * status, and saves them as a new Word document in the folder given to the constructor. Saving
 * goes from btnSave_Click to CheckInput and then to CreateDocument. CreateDocument builds
 * paragraphs from the documentformat section of the settings XML for the current Language. Each
 * text element there supplies a literal, a localized message or a form value through
 * GetFieldValue, and InsertText styles it from nested font settings. Date buttons open a temporary
 * MonthCalendar whose Name sends the picked date to the matching box, and a template button loads
 * a text file into the description after GetCode guesses its encoding from the raw bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace KnowledgeFileManager {
  public partial class FormEditor:FormBase {
    private System.Windows.Forms.OpenFileDialog dialogOpen;
    private Button btnTemplateFile;
    private TextBox txtProgress;
    private TableLayoutPanel tableTaskAttr1;
    private TableLayoutPanel tableTaskAttr3;
    private TableLayoutPanel tableTaskAttr2;
    private SaveFileDialog dialogSave;
    private GroupBox groupComplete;
    #region コンテナ
    private System.ComponentModel.IContainer components;
    private Label lblTitle;
    private Label lblCategory;
    private Label lblAuthor;
    private Label lblProjectNo;
    private TextBox txtTitle;
    private ComboBox lstCategory;
    private Label lblCreate;
    private Label lblCreateDate;
    private Label lblProjectName;
    private ComboBox lstProject;
    private Label lblWork;
    private ComboBox lstWork;
    private ComboBox lstTask;
    private Label lblTask;
    private GroupBox groupTaskAttr;
    private Panel pnlTaskAttr3;
    private Panel pnlTaskAttr2;
    private Panel pnlTaskAttr1;
    private Label lblTaskAttr3;
    private Label lblTaskAttr2;
    private Label lblTaskAttr1;
    private Label lblLimitDate;
    private Label lblStart;
    private TextBox txtLimitDate;
    private Button btnLimitDate;
    private TextBox txtStart;
    private Button btnStart;
    private TextBox txtWorkStart;
    private Button btnWorkStart;
    private TextBox txtWorkEnd;
    private Button btnWorkEnd;
    private Label lblWorkStart;
    private Label lblWorkEnd;
    private ComboBox lstJudge;
    private Label lblJudge;
    private Label lblProgress;
    private TrackBar trackProgress;
    private Label lblDescription;
    private TextBox txtDescription;
    private Button btnSave;
    private Button btnCancel;
    private ComboBox lstAuthor;
    private ComboBox lstProjectNo;
    /// <summary>
    /// InitializeComponent never assigns components, so this call normally only forwards to the
    /// base form's Dispose.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
          components.Dispose();
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// Creates every control and places it between SuspendLayout and ResumeLayout, so layout runs
    /// once at the end. The TabIndex values set here are replaced by the parameterless
    /// InitializeForm. lstJudge is the only combo box left editable, because it keeps the default
    /// drop-down style.
    /// </summary>
    private void InitializeComponent() {
      this.lblTitle = new System.Windows.Forms.Label();
      this.lblCategory = new System.Windows.Forms.Label();
      this.lblAuthor = new System.Windows.Forms.Label();
      this.lblProjectNo = new System.Windows.Forms.Label();
      this.txtTitle = new System.Windows.Forms.TextBox();
      this.lstCategory = new System.Windows.Forms.ComboBox();
      this.lblCreate = new System.Windows.Forms.Label();
      this.lblCreateDate = new System.Windows.Forms.Label();
      this.lblProjectName = new System.Windows.Forms.Label();
      this.lstProject = new System.Windows.Forms.ComboBox();
      this.lblWork = new System.Windows.Forms.Label();
      this.lstWork = new System.Windows.Forms.ComboBox();
      this.lstTask = new System.Windows.Forms.ComboBox();
      this.lblTask = new System.Windows.Forms.Label();
      this.groupTaskAttr = new System.Windows.Forms.GroupBox();
      this.pnlTaskAttr3 = new System.Windows.Forms.Panel();
      this.tableTaskAttr3 = new System.Windows.Forms.TableLayoutPanel();
      this.pnlTaskAttr2 = new System.Windows.Forms.Panel();
      this.tableTaskAttr2 = new System.Windows.Forms.TableLayoutPanel();
      this.pnlTaskAttr1 = new System.Windows.Forms.Panel();
      this.tableTaskAttr1 = new System.Windows.Forms.TableLayoutPanel();
      this.lblTaskAttr3 = new System.Windows.Forms.Label();
      this.lblTaskAttr2 = new System.Windows.Forms.Label();
      this.lblTaskAttr1 = new System.Windows.Forms.Label();
      this.lblLimitDate = new System.Windows.Forms.Label();
      this.lblStart = new System.Windows.Forms.Label();
      this.lblWorkStart = new System.Windows.Forms.Label();
      this.lblWorkEnd = new System.Windows.Forms.Label();
      this.lstJudge = new System.Windows.Forms.ComboBox();
      this.lblJudge = new System.Windows.Forms.Label();
      this.lblProgress = new System.Windows.Forms.Label();
      this.trackProgress = new System.Windows.Forms.TrackBar();
      this.lblDescription = new System.Windows.Forms.Label();
      this.txtDescription = new System.Windows.Forms.TextBox();
      this.btnSave = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.dialogOpen = new System.Windows.Forms.OpenFileDialog();
      this.btnTemplateFile = new System.Windows.Forms.Button();
      this.txtProgress = new System.Windows.Forms.TextBox();
      this.dialogSave = new System.Windows.Forms.SaveFileDialog();
      this.groupComplete = new System.Windows.Forms.GroupBox();
      this.txtLimitDate = new System.Windows.Forms.TextBox();
      this.btnLimitDate = new System.Windows.Forms.Button();
      this.txtStart = new System.Windows.Forms.TextBox();
      this.btnStart = new System.Windows.Forms.Button();
      this.txtWorkStart = new System.Windows.Forms.TextBox();
      this.btnWorkStart = new System.Windows.Forms.Button();
      this.txtWorkEnd = new System.Windows.Forms.TextBox();
      this.btnWorkEnd = new System.Windows.Forms.Button();
      this.lstAuthor = new System.Windows.Forms.ComboBox();
      this.lstProjectNo = new System.Windows.Forms.ComboBox();
			this.groupTaskAttr.SuspendLayout();
			this.pnlTaskAttr3.SuspendLayout();
			this.pnlTaskAttr2.SuspendLayout();
			this.pnlTaskAttr1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackProgress)).BeginInit();
			this.groupComplete.SuspendLayout();
			this.SuspendLayout();
			this.lblTitle.AutoSize = true;
			this.lblTitle.Location = new System.Drawing.Point(13, 13);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(35, 12);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "label1";
			this.lblCategory.AutoSize = true;
			this.lblCategory.Location = new System.Drawing.Point(13, 160);
			this.lblCategory.Name = "lblCategory";
			this.lblCategory.Size = new System.Drawing.Size(35, 12);
			this.lblCategory.TabIndex = 1;
			this.lblCategory.Text = "label2";
			this.lblAuthor.AutoSize = true;
			this.lblAuthor.Location = new System.Drawing.Point(13, 186);
			this.lblAuthor.Name = "lblAuthor";
			this.lblAuthor.Size = new System.Drawing.Size(35, 12);
			this.lblAuthor.TabIndex = 2;
			this.lblAuthor.Text = "label3";
			this.lblProjectNo.AutoSize = true;
			this.lblProjectNo.Location = new System.Drawing.Point(13, 212);
			this.lblProjectNo.Name = "lblProjectNo";
			this.lblProjectNo.Size = new System.Drawing.Size(35, 12);
			this.lblProjectNo.TabIndex = 3;
			this.lblProjectNo.Text = "label4";
			this.txtTitle.Location = new System.Drawing.Point(95, 10);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(330, 19);
			this.txtTitle.TabIndex = 4;
			this.lstCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lstCategory.FormattingEnabled = true;
			this.lstCategory.Location = new System.Drawing.Point(95, 156);
			this.lstCategory.Name = "lstCategory";
			this.lstCategory.Size = new System.Drawing.Size(330, 20);
			this.lstCategory.TabIndex = 5;
			this.lblCreate.AutoSize = true;
			this.lblCreate.Location = new System.Drawing.Point(224, 186);
			this.lblCreate.Name = "lblCreate";
			this.lblCreate.Size = new System.Drawing.Size(35, 12);
			this.lblCreate.TabIndex = 7;
			this.lblCreate.Text = "label5";
			this.lblCreateDate.Location = new System.Drawing.Point(306, 186);
			this.lblCreateDate.Name = "lblCreateDate";
			this.lblCreateDate.Size = new System.Drawing.Size(119, 23);
			this.lblCreateDate.TabIndex = 8;
			this.lblCreateDate.Text = "label6";
			this.lblProjectName.AutoSize = true;
			this.lblProjectName.Location = new System.Drawing.Point(224, 212);
			this.lblProjectName.Name = "lblProjectName";
			this.lblProjectName.Size = new System.Drawing.Size(35, 12);
			this.lblProjectName.TabIndex = 11;
			this.lblProjectName.Text = "label7";
			this.lstProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lstProject.FormattingEnabled = true;
			this.lstProject.Location = new System.Drawing.Point(306, 208);
			this.lstProject.Name = "lstProject";
			this.lstProject.Size = new System.Drawing.Size(121, 20);
			this.lstProject.TabIndex = 12;
			this.lblWork.AutoSize = true;
			this.lblWork.Location = new System.Drawing.Point(13, 238);
			this.lblWork.Name = "lblWork";
			this.lblWork.Size = new System.Drawing.Size(35, 12);
			this.lblWork.TabIndex = 13;
			this.lblWork.Text = "label8";
			this.lstWork.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lstWork.FormattingEnabled = true;
			this.lstWork.Location = new System.Drawing.Point(95, 234);
			this.lstWork.Name = "lstWork";
			this.lstWork.Size = new System.Drawing.Size(122, 20);
			this.lstWork.TabIndex = 14;
			this.lstTask.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lstTask.FormattingEnabled = true;
			this.lstTask.Location = new System.Drawing.Point(306, 235);
			this.lstTask.Name = "lstTask";
			this.lstTask.Size = new System.Drawing.Size(122, 20);
			this.lstTask.TabIndex = 15;
			this.lblTask.AutoSize = true;
			this.lblTask.Location = new System.Drawing.Point(224, 238);
			this.lblTask.Name = "lblTask";
			this.lblTask.Size = new System.Drawing.Size(35, 12);
			this.lblTask.TabIndex = 16;
			this.lblTask.Text = "label9";
			this.groupTaskAttr.Controls.Add(this.pnlTaskAttr3);
			this.groupTaskAttr.Controls.Add(this.pnlTaskAttr2);
			this.groupTaskAttr.Controls.Add(this.pnlTaskAttr1);
			this.groupTaskAttr.Controls.Add(this.lblTaskAttr3);
			this.groupTaskAttr.Controls.Add(this.lblTaskAttr2);
			this.groupTaskAttr.Controls.Add(this.lblTaskAttr1);
			this.groupTaskAttr.Location = new System.Drawing.Point(7, 261);
			this.groupTaskAttr.Name = "groupTaskAttr";
			this.groupTaskAttr.Size = new System.Drawing.Size(420, 107);
			this.groupTaskAttr.TabIndex = 17;
			this.groupTaskAttr.TabStop = false;
			this.groupTaskAttr.Text = "groupBox1";
			this.pnlTaskAttr3.Controls.Add(this.tableTaskAttr3);
			this.pnlTaskAttr3.Location = new System.Drawing.Point(142, 72);
			this.pnlTaskAttr3.Name = "pnlTaskAttr3";
			this.pnlTaskAttr3.Size = new System.Drawing.Size(272, 23);
			this.pnlTaskAttr3.TabIndex = 8;
			this.tableTaskAttr3.AutoSize = true;
			this.tableTaskAttr3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableTaskAttr3.ColumnCount = 2;
			this.tableTaskAttr3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableTaskAttr3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableTaskAttr3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableTaskAttr3.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
			this.tableTaskAttr3.Location = new System.Drawing.Point(0, 0);
			this.tableTaskAttr3.Name = "tableTaskAttr3";
			this.tableTaskAttr3.RowCount = 2;
			this.tableTaskAttr3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableTaskAttr3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableTaskAttr3.Size = new System.Drawing.Size(272, 23);
			this.tableTaskAttr3.TabIndex = 0;
			this.pnlTaskAttr2.Controls.Add(this.tableTaskAttr2);
			this.pnlTaskAttr2.Location = new System.Drawing.Point(142, 43);
			this.pnlTaskAttr2.Name = "pnlTaskAttr2";
			this.pnlTaskAttr2.Size = new System.Drawing.Size(272, 23);
			this.pnlTaskAttr2.TabIndex = 7;
			this.tableTaskAttr2.AutoSize = true;
			this.tableTaskAttr2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableTaskAttr2.ColumnCount = 2;
			this.tableTaskAttr2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableTaskAttr2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableTaskAttr2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableTaskAttr2.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
			this.tableTaskAttr2.Location = new System.Drawing.Point(0, 0);
			this.tableTaskAttr2.Name = "tableTaskAttr2";
			this.tableTaskAttr2.RowCount = 2;
			this.tableTaskAttr2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableTaskAttr2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableTaskAttr2.Size = new System.Drawing.Size(272, 23);
			this.tableTaskAttr2.TabIndex = 0;
			this.pnlTaskAttr1.Controls.Add(this.tableTaskAttr1);
			this.pnlTaskAttr1.Location = new System.Drawing.Point(142, 15);
			this.pnlTaskAttr1.Name = "pnlTaskAttr1";
			this.pnlTaskAttr1.Size = new System.Drawing.Size(272, 22);
			this.pnlTaskAttr1.TabIndex = 6;
			this.tableTaskAttr1.AutoSize = true;
			this.tableTaskAttr1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableTaskAttr1.ColumnCount = 3;
			this.tableTaskAttr1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableTaskAttr1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableTaskAttr1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableTaskAttr1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableTaskAttr1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
			this.tableTaskAttr1.Location = new System.Drawing.Point(0, 0);
			this.tableTaskAttr1.Name = "tableTaskAttr1";
			this.tableTaskAttr1.RowCount = 1;
			this.tableTaskAttr1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableTaskAttr1.Size = new System.Drawing.Size(272, 22);
			this.tableTaskAttr1.TabIndex = 0;
			this.lblTaskAttr3.AutoEllipsis = true;
			this.lblTaskAttr3.Location = new System.Drawing.Point(6, 72);
			this.lblTaskAttr3.Name = "lblTaskAttr3";
			this.lblTaskAttr3.Size = new System.Drawing.Size(130, 23);
			this.lblTaskAttr3.TabIndex = 2;
			this.lblTaskAttr3.Text = "label12";
			this.lblTaskAttr3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTaskAttr2.AutoEllipsis = true;
			this.lblTaskAttr2.Location = new System.Drawing.Point(7, 43);
			this.lblTaskAttr2.Name = "lblTaskAttr2";
			this.lblTaskAttr2.Size = new System.Drawing.Size(129, 23);
			this.lblTaskAttr2.TabIndex = 1;
			this.lblTaskAttr2.Text = "label11";
			this.lblTaskAttr2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTaskAttr1.AutoEllipsis = true;
			this.lblTaskAttr1.Location = new System.Drawing.Point(7, 15);
			this.lblTaskAttr1.Name = "lblTaskAttr1";
			this.lblTaskAttr1.Size = new System.Drawing.Size(129, 22);
			this.lblTaskAttr1.TabIndex = 0;
			this.lblTaskAttr1.Text = "label10";
			this.lblTaskAttr1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblLimitDate.AutoSize = true;
			this.lblLimitDate.Location = new System.Drawing.Point(13, 379);
			this.lblLimitDate.Name = "lblLimitDate";
			this.lblLimitDate.Size = new System.Drawing.Size(41, 12);
			this.lblLimitDate.TabIndex = 18;
			this.lblLimitDate.Text = "label13";
			this.lblStart.AutoSize = true;
			this.lblStart.Location = new System.Drawing.Point(224, 379);
			this.lblStart.Name = "lblStart";
			this.lblStart.Size = new System.Drawing.Size(41, 12);
			this.lblStart.TabIndex = 19;
			this.lblStart.Text = "label14";
			this.lblWorkStart.AutoSize = true;
			this.lblWorkStart.Location = new System.Drawing.Point(13, 405);
			this.lblWorkStart.Name = "lblWorkStart";
			this.lblWorkStart.Size = new System.Drawing.Size(41, 12);
			this.lblWorkStart.TabIndex = 21;
			this.lblWorkStart.Text = "label15";
			this.lblWorkEnd.AutoSize = true;
			this.lblWorkEnd.Location = new System.Drawing.Point(224, 405);
			this.lblWorkEnd.Name = "lblWorkEnd";
			this.lblWorkEnd.Size = new System.Drawing.Size(41, 12);
			this.lblWorkEnd.TabIndex = 22;
			this.lblWorkEnd.Text = "label16";
			this.lstJudge.FormattingEnabled = true;
			this.lstJudge.Location = new System.Drawing.Point(88, 18);
			this.lstJudge.Name = "lstJudge";
			this.lstJudge.Size = new System.Drawing.Size(121, 20);
			this.lstJudge.TabIndex = 25;
			this.lblJudge.AutoSize = true;
			this.lblJudge.Location = new System.Drawing.Point(7, 22);
			this.lblJudge.Name = "lblJudge";
			this.lblJudge.Size = new System.Drawing.Size(41, 12);
			this.lblJudge.TabIndex = 26;
			this.lblJudge.Text = "label17";
			this.lblProgress.AutoSize = true;
			this.lblProgress.Location = new System.Drawing.Point(7, 48);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(41, 12);
			this.lblProgress.TabIndex = 27;
			this.lblProgress.Text = "label18";
			this.trackProgress.LargeChange = 10;
			this.trackProgress.Location = new System.Drawing.Point(85, 44);
			this.trackProgress.Maximum = 100;
			this.trackProgress.Name = "trackProgress";
			this.trackProgress.Size = new System.Drawing.Size(333, 45);
			this.trackProgress.SmallChange = 10;
			this.trackProgress.TabIndex = 28;
			this.trackProgress.TickFrequency = 10;
			this.trackProgress.ValueChanged += new System.EventHandler(this.trackProgress_ValueChanged);
			this.lblDescription.AutoSize = true;
			this.lblDescription.Location = new System.Drawing.Point(12, 40);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(41, 12);
			this.lblDescription.TabIndex = 29;
			this.lblDescription.Text = "label19";
			this.txtDescription.Location = new System.Drawing.Point(16, 64);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtDescription.Size = new System.Drawing.Size(412, 82);
			this.txtDescription.TabIndex = 32;
			this.btnSave.Location = new System.Drawing.Point(226, 528);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(95, 31);
			this.btnSave.TabIndex = 33;
			this.btnSave.Text = "button1";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnCancel.Location = new System.Drawing.Point(333, 528);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(95, 31);
			this.btnCancel.TabIndex = 34;
			this.btnCancel.Text = "button2";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.dialogOpen.DefaultExt = "*.txt";
			this.dialogOpen.Filter = "テキストファイル(*.txt)|*.txt|全てのファイル(*.*)|*.*";
			this.btnTemplateFile.Location = new System.Drawing.Point(331, 35);
			this.btnTemplateFile.Name = "btnTemplateFile";
			this.btnTemplateFile.Size = new System.Drawing.Size(94, 23);
			this.btnTemplateFile.TabIndex = 35;
			this.btnTemplateFile.Text = "button3";
			this.btnTemplateFile.UseVisualStyleBackColor = true;
			this.btnTemplateFile.Click += new System.EventHandler(this.btnTemplateFile_Click);
			this.txtProgress.Location = new System.Drawing.Point(54, 48);
			this.txtProgress.Name = "txtProgress";
			this.txtProgress.Size = new System.Drawing.Size(32, 19);
			this.txtProgress.TabIndex = 36;
			this.groupComplete.Controls.Add(this.lblJudge);
			this.groupComplete.Controls.Add(this.txtProgress);
			this.groupComplete.Controls.Add(this.lstJudge);
			this.groupComplete.Controls.Add(this.lblProgress);
			this.groupComplete.Controls.Add(this.trackProgress);
			this.groupComplete.Location = new System.Drawing.Point(7, 423);
			this.groupComplete.Name = "groupComplete";
			this.groupComplete.Size = new System.Drawing.Size(421, 94);
			this.groupComplete.TabIndex = 37;
			this.groupComplete.TabStop = false;
			this.groupComplete.Text = "groupBox1";
			this.txtLimitDate.Location = new System.Drawing.Point(95, 374);
			this.txtLimitDate.Name = "txtLimitDate";
			this.txtLimitDate.Size = new System.Drawing.Size(99, 19);
			this.txtLimitDate.TabIndex = 38;
			this.btnLimitDate.Location = new System.Drawing.Point(191, 373);
			this.btnLimitDate.Name = "btnLimitDate";
			this.btnLimitDate.Size = new System.Drawing.Size(27, 20);
			this.btnLimitDate.TabIndex = 39;
			this.btnLimitDate.Text = "...";
			this.btnLimitDate.UseVisualStyleBackColor = true;
			this.btnLimitDate.Click += new System.EventHandler(this.btnLimitDate_Click);
			this.txtStart.Location = new System.Drawing.Point(306, 376);
			this.txtStart.Name = "txtStart";
			this.txtStart.Size = new System.Drawing.Size(99, 19);
			this.txtStart.TabIndex = 40;
			this.btnStart.Location = new System.Drawing.Point(402, 375);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(27, 20);
			this.btnStart.TabIndex = 41;
			this.btnStart.Text = "...";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			this.txtWorkStart.Location = new System.Drawing.Point(95, 400);
			this.txtWorkStart.Name = "txtWorkStart";
			this.txtWorkStart.Size = new System.Drawing.Size(99, 19);
			this.txtWorkStart.TabIndex = 42;
			this.btnWorkStart.Location = new System.Drawing.Point(191, 399);
			this.btnWorkStart.Name = "btnWorkStart";
			this.btnWorkStart.Size = new System.Drawing.Size(27, 20);
			this.btnWorkStart.TabIndex = 43;
			this.btnWorkStart.Text = "...";
			this.btnWorkStart.UseVisualStyleBackColor = true;
			this.btnWorkStart.Click += new System.EventHandler(this.btnWorkStart_Click);
			this.txtWorkEnd.Location = new System.Drawing.Point(306, 400);
			this.txtWorkEnd.Name = "txtWorkEnd";
			this.txtWorkEnd.Size = new System.Drawing.Size(99, 19);
			this.txtWorkEnd.TabIndex = 44;
			this.btnWorkEnd.Location = new System.Drawing.Point(402, 399);
			this.btnWorkEnd.Name = "btnWorkEnd";
			this.btnWorkEnd.Size = new System.Drawing.Size(27, 20);
			this.btnWorkEnd.TabIndex = 45;
			this.btnWorkEnd.Text = "...";
			this.btnWorkEnd.UseVisualStyleBackColor = true;
			this.btnWorkEnd.Click += new System.EventHandler(this.btnWorkEnd_Click);
			this.lstAuthor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lstAuthor.FormattingEnabled = true;
			this.lstAuthor.Location = new System.Drawing.Point(95, 182);
			this.lstAuthor.Name = "lstAuthor";
			this.lstAuthor.Size = new System.Drawing.Size(122, 20);
			this.lstAuthor.TabIndex = 46;
			this.lstProjectNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lstProjectNo.FormattingEnabled = true;
			this.lstProjectNo.Location = new System.Drawing.Point(95, 208);
			this.lstProjectNo.Name = "lstProjectNo";
			this.lstProjectNo.Size = new System.Drawing.Size(122, 20);
			this.lstProjectNo.TabIndex = 47;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(437, 564);
			this.Controls.Add(this.lstProjectNo);
			this.Controls.Add(this.lstAuthor);
			this.Controls.Add(this.btnWorkEnd);
			this.Controls.Add(this.txtWorkEnd);
			this.Controls.Add(this.btnWorkStart);
			this.Controls.Add(this.txtWorkStart);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.txtStart);
			this.Controls.Add(this.btnLimitDate);
			this.Controls.Add(this.txtLimitDate);
			this.Controls.Add(this.groupComplete);
			this.Controls.Add(this.btnTemplateFile);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lblWorkEnd);
			this.Controls.Add(this.lblWorkStart);
			this.Controls.Add(this.lblStart);
			this.Controls.Add(this.lblLimitDate);
			this.Controls.Add(this.groupTaskAttr);
			this.Controls.Add(this.lblTask);
			this.Controls.Add(this.lstTask);
			this.Controls.Add(this.lstWork);
			this.Controls.Add(this.lblWork);
			this.Controls.Add(this.lstProject);
			this.Controls.Add(this.lblProjectName);
			this.Controls.Add(this.lblCreateDate);
			this.Controls.Add(this.lblCreate);
			this.Controls.Add(this.lstCategory);
			this.Controls.Add(this.txtTitle);
			this.Controls.Add(this.lblProjectNo);
			this.Controls.Add(this.lblAuthor);
			this.Controls.Add(this.lblCategory);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "FormEditor";
			this.Text = "FormEditor";
			this.groupTaskAttr.ResumeLayout(false);
			this.pnlTaskAttr3.ResumeLayout(false);
			this.pnlTaskAttr3.PerformLayout();
			this.pnlTaskAttr2.ResumeLayout(false);
			this.pnlTaskAttr2.PerformLayout();
			this.pnlTaskAttr1.ResumeLayout(false);
			this.pnlTaskAttr1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackProgress)).EndInit();
			this.groupComplete.ResumeLayout(false);
			this.groupComplete.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		/// <summary>
    /// ドキュメントを保存するフォルダー名
    /// </summary>
    private string DocumentPath { get; set; }
    /// <summary>
    /// フォームの初期化
    /// </summary>
    /// <param name="parentForm"></param>
    /// <param name="documentPath"></param>
    public FormEditor(FormBase parentForm, String documentPath) {
      // The controls must exist before anything below touches them. ParentForm and Language are
      // copied before the one-argument InitializeForm runs. The parameterless overload runs last,
      // so its tab order replaces the designer's.
      InitializeComponent();
      ParentForm = parentForm;
      Language = ParentForm.Language;
      DocumentPath = documentPath;
      InitializeForm(this);
      InitializeForm();
    }
    private void InitializeForm(){
      // The creation date is fixed when the form opens, not when it is saved. It uses the same
      // yyyy/MM/dd form as the dates picked from the calendars.
      lblCreateDate.Text = DateTime.Now.ToString("yyyy/MM/dd");
      // Tab indexes are renumbered from 0 in the order of the statements below, so moving a line
      // here changes where Tab goes next.
      int tabIndex = 0;
      txtTitle.TabIndex = tabIndex++;
      btnTemplateFile.TabIndex = tabIndex++;
      txtDescription.TabIndex = tabIndex++;
      lstCategory.TabIndex = tabIndex++;
      lstAuthor.TabIndex = tabIndex++;
      lstProjectNo.TabIndex = tabIndex++;
      lstProject.TabIndex = tabIndex++;
      lstWork.TabIndex = tabIndex++;
      lstTask.TabIndex = tabIndex++;
      var allControls = GetAllControls(this);
      // For groups 1 to 3, each control whose Name starts with TaskAttr1, TaskAttr2 or TaskAttr3
      // gets the next indexes, in name order. The designer's tableTaskAttrN and lblTaskAttrN names
      // don't start with that prefix. If no control matches, the loop adds nothing and the date
      // boxes follow straight after lstTask.
      for (var i = 0; i < 3; i++) {
        var controls = from ctrl in allControls
                       where ctrl.Name.StartsWith("TaskAttr" + (i + 1).ToString().Trim())
                       orderby ctrl.Name
                       select ctrl;
        foreach(var ctrl in controls) {
          ctrl.TabIndex = tabIndex++;
        }
      }
      txtLimitDate.TabIndex = tabIndex++;
      txtStart.TabIndex = tabIndex++;
      txtWorkStart.TabIndex = tabIndex++;
      txtWorkEnd.TabIndex = tabIndex++;
      lstJudge.TabIndex = tabIndex++;
      trackProgress.TabIndex = tabIndex++;
      btnSave.TabIndex = tabIndex++;
      btnCancel.TabIndex = tabIndex++;
    }
    /// <summary>
    /// バーの変化に伴い、コントロールの値も変わる
    /// 0から100までの10刻味
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void trackProgress_ValueChanged(object sender, EventArgs e) {
      // The bar's 0–100 range in steps of 10 is set in the designer. Each new value is copied into
      // txtProgress, which GetFieldValue reads for PROGRESS; typing in txtProgress does not move
      // the bar.
      txtProgress.Text = trackProgress.Value.ToString();
    }
    /// <summary>
    /// テンプレートファイルの選択
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnTemplateFile_Click(object sender, EventArgs e) {
      try {
        // The dialog starts in the folder from the TEMPLATE_PATH app setting and allows only one
        // file.
        dialogOpen.InitialDirectory = ConfigurationSettings.AppSettings["TEMPLATE_PATH"];
        dialogOpen.Multiselect = false;
        if (dialogOpen.ShowDialog() == DialogResult.OK) {
          var filename = dialogOpen.FileName;
          // The whole file is read into memory first so GetCode can inspect every byte before the
          // reader reopens it with the detected encoding.
          var stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
          var bytes = new byte[stream.Length];
          stream.Read(bytes, 0, bytes.Length);
          stream.Close();
          // GetCode returns null for content it judges binary or can't decide, and the
          // StreamReader then receives that null. Any exception from that or from reading is shown
          // by the catch below.
          var fileEncode = GetCode(bytes);
          using(StreamReader sr = new StreamReader(filename, fileEncode)) {
            while(sr.Peek() >= 0) {
              // Lines are added to whatever description is already there. While the box is blank,
              // with whitespace counting as blank, a read line replaces the text instead of being
              // joined with CRLF, so the file's leading blank lines are dropped.
              if (txtDescription.Text.Trim().Length == 0) {
                txtDescription.Text = sr.ReadLine();
              }
              else {
                txtDescription.Text = txtDescription.Text + "\r\n" + sr.ReadLine();
              }
            }
          }
        }
      }
      catch (Exception ex) {
        // Lines added before a failure stay in the description.
        MessageBox.Show(ex.Message + " in " + "btnTemplateFile_Click()", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);          
      }
    }
    /// <summary>
    /// ドキュメントファイルの保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnSave_Click(object sender, EventArgs e) {
      // CheckInput returns true when it rejected the input, so saving only goes ahead on false.
      if (CheckInput() == false) {
        // ファイル名は「重複[なし]」
        string fileName = DocumentPath + "\\" + string.Format("R_{0}_{1}.docx", DateTime.Now.ToString("yyyyMMdd"), txtTitle.Text);
        // The dialog closes with OK only when the document was written; otherwise it stays open
        // with the user's input.
        if (CreateDocument(fileName)) {
          DialogResult = System.Windows.Forms.DialogResult.OK;
          Close();
        }
      }
    }
    /// <summary>
    /// ユーザーの入力値をチェック
    /// </summary>
    /// <returns></returns>
    private Boolean CheckInput(){
      // result ends true whenever a warning was collected: an empty title, a title that
      // InvalidFilename rejects, or an exception thrown while checking. The title is checked
      // because it becomes part of the file name.
      Boolean result = false;
      var message = new StringBuilder();
      try {
        if (String.IsNullOrEmpty(txtTitle.Text)) {
          message.Append(GetMessage("W0100") + "\r\n");
        }
        else if (InvalidFilename(txtTitle.Text)) {
          message.Append(GetMessage("W0010") + "\r\n");
          result = true;
        }
      }
      catch (Exception ex) {
        message.Append(ex.Message + "\r\n");
      }
      if (message.Length > 0) {
        // All collected lines appear in one warning box under the W0008 message.
        MessageBox.Show(GetMessage("W0008") + "\r\n" + message.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        result = true;
      }
      return result;
    }
    /// <summary>
    /// Parametersの内容を取得
    /// </summary>
    /// <returns></returns>
    private Dictionary<String, String> GetParameters() {
      var result = new Dictionary<String, String>();
      var doc = GetSetting();
      var parameter = doc.SelectNodes("/setting/parameters");
      foreach (XmlNode childNode in parameter.Item(0)) {
        result.Add(childNode.Attributes["key"].Value, childNode.InnerText);
      }
      return result;
    }
    
    /// <summary>
    /// ドキュメントファイルを保存
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    private Boolean CreateDocument(string filename) {
      Boolean result = false;
      try {
        // An existing file is never overwritten: the user is warned and false is returned before
        // anything is created.
        if (File.Exists(filename)) {
          MessageBox.Show(GetMessage("W0006"), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return result;
        }
        WordprocessingDocument wordDocument = null;
        try {
          // Create makes the package on disk. The main part gets an empty Document with a Body
          // that the loop below fills.
          wordDocument = WordprocessingDocument.Create(filename, WordprocessingDocumentType.Document);
          MainDocumentPart mainPart = wordDocument.AddMainDocumentPart();
          new DocumentFormat.OpenXml.Wordprocessing.Document(new Body()).Save(mainPart);
          var body = mainPart.Document.Body;
          var doc = GetSetting();
          // The layout is the first documentformat element under the localize entry whose lang
          // equals Language. Each child element that has children becomes one paragraph, filled in
          // order by its text and tab children. Other element names are ignored, and childless
          // elements add no paragraph.
          var nodes = doc.SelectNodes("/setting/localize[@lang='" + Language + "']/documentformat");
          foreach (XmlNode node in nodes.Item(0)) {
            if (node.ChildNodes.Count > 0) {
              var para = body.AppendChild(new Paragraph());
              foreach (XmlNode childNode in node.ChildNodes) {
                switch (childNode.Name) {
                  case "text":
                    InsertText(para, childNode);
                    break;
                  case "tab":
                    InsertTab(para);
                    break;
                }
              }
            }
          }
          // 属性ファイル
          wordDocument.PackageProperties.Title = txtTitle.Text;
          wordDocument.PackageProperties.Category = lstCategory.Text;
          wordDocument.PackageProperties.Creator = lstAuthor.Text;
          // The limit date is stored as a Text custom property, so an empty box stores an empty
          // string instead of failing a DateTime type check.
          SetCustomProperty(wordDocument, "WorkLimit", txtLimitDate.Text, PropertyTypes.Text);
          // Setting result last makes it the flag the finally block tests, so only a document that
          // got this far is kept.
          result = true;
        }
        catch {
          // The error is reported by the outer catch.
          throw;
        }
        finally {
          // Close saves and releases the package. Without it the file stays locked. A document
          // that failed is then removed, so a later save of the same title is not refused.
          if (wordDocument != null) {
            wordDocument.Close();
            if (!result) {
              File.Delete(filename);
            }
          }
        }
      }
      catch (Exception ex) {
        // Errors from creating, filling or closing the document end up here. The method then
        // returns false and the form stays open.
        MessageBox.Show(ex.Message + " in " + "SaveDocument()", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);          
      }
      return result;
    }
    /// <summary>
    /// プロパティファイルを保存する関数
    /// </summary>
    /// <param name="document"></param>
    /// <param name="propertyName"></param>
    /// <param name="propertyValue"></param>
    /// <param name="propertyType"></param>
    /// <returns></returns>
    public static String SetCustomProperty(WordprocessingDocument document, String propertyName,
                                    object propertyValue, PropertyTypes propertyType) {
      // Returns the old property's inner text when a property with the same name is replaced,
      // otherwise null.
      String result = null;
      var customProps = new DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty();
      var isValid = false;
      // Each type accepts only a matching runtime value: DateTime, Int32, Double or Boolean. Text
      // accepts any value through ToString. On a mismatch isValid stays false and
      // InvalidDataException is thrown before any part is touched, so the document is unchanged.
      switch (propertyType) {
        case PropertyTypes.DateTime:
          // These date comparisons must be made using the RoundTrip ("o") string formatter.
          // http://msdn.microsoft.com/en-us/library/az4se3k1.aspx
          // UTC Dates must have a "Z" appended to the end. http://social.msdn.microsoft.com/Forums/en-US/oxmlsdk/thread/2f440e24-d584-458f-88af-fcb2b661d6f1
          // Open XML dates are not accurate to the Millisecond, so the Milliseconds must be set to "0".
          // http://social.msdn.microsoft.com/Forums/en-US/oxmlsdk/thread/fbaa1c83-c7d7-4615-8faa-52b05498f306
          if ((propertyValue is DateTime)) {
            // The "s" format has no fraction or offset, so milliseconds are dropped. The appended
            // Z marks the value as UTC, so the DateTime is converted first. For example, UTC
            // 2020-01-02 03:04:05.678 becomes "2020-01-02T03:04:05Z".
            customProps.VTFileTime = new DocumentFormat.OpenXml.VariantTypes.VTFileTime(string.Format("{0:s}Z", Convert.ToDateTime(propertyValue).ToUniversalTime()));
            isValid = true;
          }
          break;
        case PropertyTypes.NumberInteger:
          if ((propertyValue is Int32)) {
            customProps.VTInt32 = new DocumentFormat.OpenXml.VariantTypes.VTInt32(propertyValue.ToString());
            isValid = true;
          }
          break;
        case PropertyTypes.NumberDouble:
          if ((propertyValue is System.Double)) {
            customProps.VTFloat = new DocumentFormat.OpenXml.VariantTypes.VTFloat(propertyValue.ToString());
            isValid = true;
          }
          break;
        case PropertyTypes.Text:
          customProps.VTLPWSTR = new DocumentFormat.OpenXml.VariantTypes.VTLPWSTR(propertyValue.ToString());
          isValid = true;
          break;
        case PropertyTypes.YesNo:
          if ((propertyValue is Boolean)) {
            // The Boolean is written as lower-case true or false.
            customProps.VTBool = new DocumentFormat.OpenXml.VariantTypes.VTBool(Convert.ToBoolean(propertyValue).ToString().ToLower());
            isValid = true;
          }
          break;
      }
      if (!isValid) {
        throw new InvalidDataException("propertyValue");
      }
      // This is the "CLSID" GUID specific to "Custom Properties".
      // See: http://msdn.microsoft.com/en-US/library/office/gg278316.aspx
      customProps.FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
      customProps.Name = propertyName;
      // The first time, the custom properties part is created with an empty Properties root, so
      // the lookup below always has a root to search.
      var customPropsPart = document.CustomFilePropertiesPart;
      if ((customPropsPart == null)) {
        customPropsPart = document.AddCustomFilePropertiesPart();
        customPropsPart.Properties = new DocumentFormat.OpenXml.CustomProperties.Properties();
      }
      var props = customPropsPart.Properties;
      if ((props != null)) {
        // Deletes the Custom Property if it already exists.
        var removedProp = props.Where(p => ((DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty)p).Name.Value == propertyName).FirstOrDefault();
        if ((removedProp != null)) {
          result = removedProp.InnerText;
          removedProp.Remove();
        }
        props.AppendChild(customProps);
        // All properties are renumbered from 2 in document order after every change, so a removal
        // leaves no gap; three properties become 2, 3 and 4.
        var pid = 2;
        foreach (DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty item in props) {
          item.PropertyId = pid++;
        }
        // Save writes the changed Properties root back into its part.
        props.Save();
      }
      return result;
    }
    /// <summary>
    /// 入力した情報を返す
    /// 同じカテゴリのラジオボタンの場合
    /// 基本の動作としては、ラジオボタンの最初のひとつのみ
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private String[] GetFieldValue(String id) {
      // Returns one string per value for a field id from the document format. Most ids give the
      // current text of one control, DESCRIPTION gives one entry per line of the description box,
      // and an unknown id gives an empty array.
      var result = new ArrayList();
      switch (id) {
        case "TITLE":
          result.Add(txtTitle.Text);
          break;
        case "CATEGORY":
          result.Add(lstCategory.Text);
          break;
        case "AUTHOR":
          result.Add(lstAuthor.Text);
          break;
        case "CREATEDATE":
          result.Add(lblCreateDate.Text);
          break;
        case "PROJECTNO":
          result.Add(lstProjectNo.Text);
          break;
        case "PROJECTNAME":
          result.Add(lstProject.Text);
          break;
        case "WORK":
          result.Add(lstWork.Text);
          break;
        case "TASK":
          result.Add(lstTask.Text);
          break;
        case "TASKATTR1":
        case "TASKATTR2":
        case "TASKATTR3":
          // Each task-attribute id maps to a Name prefix. The controls with that prefix are
          // checked in name order and the text of the first checked one is returned, so when none
          // is checked the array is empty.
          var btnName = String.Empty;
          switch (id) {
            case "TASKATTR1":
              btnName = "TaskAttr1";
              break;
            case "TASKATTR2":
              btnName = "TaskAttr2";
              break;
            case "TASKATTR3":
              btnName = "TaskAttr3";
              break;
          }
          var allControls = GetAllControls(this);
          var controls = from ctrl in allControls
                         where ctrl.Name.StartsWith(btnName)
                         orderby ctrl.Name
                         select ctrl;
          RadioButton ctrlRadio;
          foreach (var ctrl in controls) {
            // まず同じカテゴリのラジオボタンをすべて取得する
            ctrlRadio = ctrl as RadioButton;
            if (ctrlRadio.Checked) {
              result.Add(ctrlRadio.Text);
              break;
            }
          }
          break;
        case "LIMIT":
          result.Add(txtLimitDate.Text);
          break;
        case "START":
          result.Add(txtStart.Text);
          break;
        case "WORKSTART":
          result.Add(txtWorkStart.Text);
          break;
        case "WORKEND":
          result.Add(txtWorkEnd.Text);
          break;
        case "JUDGE":
          result.Add(lstJudge.Text);
          break;
        case "PROGRESS":
          result.Add(txtProgress.Text.Length > 0 ? txtProgress.Text : "");
          break;
        case "DESCRIPTION":
          // Lines splits the description at its line breaks, so a three-line description gives
          // three entries, which InsertText spreads over separate paragraphs.
          result.AddRange(txtDescription.Lines);
          break;
      }
      return (String[])result.ToArray(typeof(String));
    }
    /// <summary>
    /// WordにTextを挿入する
    /// </summary>
    /// <param name="para"></param>
    /// <param name="node"></param>
    private void InsertText(Paragraph para, XmlNode node){
      // Only one source is used, checked in this order: a literal text attribute, then a field
      // resolved through GetFieldValue, then a messageid resolved through GetMessage. A node with
      // none of these adds nothing.
      try {
        var text = String.Empty;
        if (node.Attributes["text"] != null) {
          text = node.Attributes["text"].Value;
          InsertText(para, node, text);
        }
        else if (node.Attributes["field"] != null){
          var field = node.Attributes["field"].Value;
          var texts = GetFieldValue(field);
          Paragraph paraSrc = para;
          foreach(var val in texts) {
            InsertText(paraSrc, node, val);
            // 複数がある場合は、UPDATE
            if (texts.Length > 1) {
              Body parent = (Body)paraSrc.Parent;
              paraSrc = parent.AppendChild(new Paragraph());
            }
          }
        }
        else if (node.Attributes["messageid"] != null) { 
          text = GetMessage(node.Attributes["messageid"].Value);
          InsertText(para, node, text);
        }
      }
      catch (Exception ex) {
        throw(ex);          
      }
    }
    /// <summary>
    /// WordにText配列を挿入する
    /// </summary>
    /// <param name="para"></param>
    /// <param name="node"></param>
    /// <param name="text"></param>
    private void InsertText(Paragraph para, XmlNode node, String[] text) {
      try {
        foreach (var item in text) {
          InsertText(para, node, item);
        }
      }
      catch (Exception ex) {
        throw (ex);
      }
    }

    /// <summary>
    /// WordにTextを挿入する
    /// </summary>
    /// <param name="para"></param>
    /// <param name="node"></param>
    /// <param name="text"></param>
    private void InsertText(Paragraph para, XmlNode node, String text) {        
      try {
        // Every call appends its own Run, so each value keeps its own formatting. The Text is
        // added last so that any RunProperties can be placed in front of it.
        var run = para.AppendChild(new Run());
        var childNodes = node.ChildNodes;
        if (childNodes.Count > 0) {
          var runProperty = default(RunProperties);
          // Each font child builds a new RunProperties, so when a node has several font children
          // only the last one applies.
          foreach(XmlNode childNode in childNodes) {
            if (childNode.Name == "font"){
              var fontSetting = new FontSetting();
              fontSetting.ReadXmlNodeList(childNode);
              runProperty = new RunProperties();
              runProperty.RunFonts = new RunFonts();
              // The face is set for both the ASCII and the East Asian slot, so Latin and Japanese
              // characters use the same font.
              if (!String.IsNullOrEmpty(fontSetting.FontName)) {
                // http://msdn.microsoft.com/en-us/library/bb549667.aspx
                runProperty.RunFonts.Ascii = fontSetting.FontName;
                runProperty.RunFonts.EastAsia = fontSetting.FontName;
              }
              if (!String.IsNullOrEmpty(fontSetting.FontSize)) {
                // Val takes FontSetting's string unchanged. Word reads it in half-points, so 24
                // shows as 12 pt.
                var fontSize = new DocumentFormat.OpenXml.Wordprocessing.FontSize();
                fontSize.Val = fontSetting.FontSize;
                runProperty.FontSize = fontSize;
              }
              if (fontSetting.FontBold) {
                var fontBold = new DocumentFormat.OpenXml.Wordprocessing.Bold();
                runProperty.Bold = fontBold;
              }
              if (fontSetting.FontItalic) {
                var fontItalic = new DocumentFormat.OpenXml.Wordprocessing.Italic();
                runProperty.Italic = fontItalic;
              }
              if (fontSetting.FontUnderline) {
                var fontUnderline = new DocumentFormat.OpenXml.Wordprocessing.Underline();
                runProperty.Underline = fontUnderline;
              }
            }
          }
          if (runProperty != null) {
            // http://msdn.microsoft.com/en-us/library/office/documentformat.openxml.wordprocessing.runproperties_members.aspx#PrependChild_girt035522e9-60c3-19dc-b65e-8f9e2c37aa4f_P
            // OpenXmlElement.PrependChild に指定してください
            // The R element's first child element is required to be a valid RunProperties type.
            run.PrependChild(runProperty);
          }
        }
        run.AppendChild(new Text(text));
      }
      catch (Exception ex) {
        throw new Exception("Insert text Erroe", ex);
      }
    }
    /// <summary>
    /// WordにTabを挿入する
    /// </summary>
    /// <param name="para"></param>
    private void InsertTab(Paragraph para) {
      try {
        // A tab gets its own Run holding a TabChar, so it sits between the runs of neighbouring
        // text elements.
        var run = para.AppendChild(new Run());
        run.AppendChild(new TabChar());
      }
      catch (Exception ex) {
        throw new Exception("Insert TAB Error", ex);
      }
    }
    /// <summary>
    /// 「キャンセル」ボタンを押した時に発生するイベント
    /// cancel button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnCancel_Click(object sender, EventArgs e) {
      // close button
      DialogResult = System.Windows.Forms.DialogResult.Cancel;
      // Cancel tells the code that showed this dialog that nothing was saved.
      Close();
    }
    /// <summary>
    /// Dateを選択するためのKalender
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnLimitDate_Click(object sender, EventArgs e) {
      // 新しい月表示コントロールを作成
      var cal = new MonthCalendar();
      // Each click creates a new calendar, placed on top of the form at the button's top-left
      // corner so it opens to the right and down. Its Name is what cal_DateSelected uses to pick
      // the target box.
      var btn = sender as Button;
      cal.Name = "calLimitDate";
      cal.KeyDown += new System.Windows.Forms.KeyEventHandler(cal_KeyDown);
      cal.DateSelected += new System.Windows.Forms.DateRangeEventHandler(cal_DateSelected);
      cal.ShowToday = true;
      cal.ShowTodayCircle = true;
      cal.Location = new System.Drawing.Point(btn.Left, btn.Top);
      this.Controls.Add(cal);
      // 表示しているフォーム上に、作成したコントロールを移動
      cal.BringToFront();
      // コントロール使用可とするプロパティを設定
      cal.Show();
      // Focus is needed so that Esc reaches cal_KeyDown.
      cal.Focus();
    }
    /// <summary>
    /// Dateを選択するためのKalender
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnStart_Click(object sender, EventArgs e) {
      // 新しい月表示コントロールを作成
      var cal = new MonthCalendar();
      var btn = sender as Button;
      // calStart sends the date to txtStart. This calendar is placed from the button's right edge,
      // so it opens leftwards.
      cal.Name = "calStart";
      cal.KeyDown += new System.Windows.Forms.KeyEventHandler(cal_KeyDown);
      cal.DateSelected += new System.Windows.Forms.DateRangeEventHandler(cal_DateSelected);
      cal.ShowToday = true;
      cal.ShowTodayCircle = true;
      // 大体の横サイズ
      // 自分の右端からカレンダーの横サイズを引いて、更に50引いた値
      var left = btn.Left + btn.Width - cal.Width - 50;
      // With the button at Left 402 and Width 27 and a calendar 200 wide, left is 402 + 27 − 200 −
      // 50 = 179.
      cal.Location = new System.Drawing.Point(left, btn.Top);
      this.Controls.Add(cal);
      // 表示しているフォーム上に、作成したコントロールを移動
      cal.BringToFront();
      // コントロール使用可とするプロパティを設定
      cal.Show();
      cal.Focus();
    }
    /// <summary>
    /// Dateを選択するためのKalender
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnWorkStart_Click(object sender, EventArgs e) {
      // 新しい月表示コントロールを作成
      var cal = new MonthCalendar();
      var btn = sender as Button;
      // Same steps as btnLimitDate_Click; only the Name differs, and it sends the date to
      // txtWorkStart.
      cal.Name = "calWorkStart";
      cal.KeyDown += new System.Windows.Forms.KeyEventHandler(cal_KeyDown);
      cal.DateSelected += new System.Windows.Forms.DateRangeEventHandler(cal_DateSelected);
      cal.ShowToday = true;
      cal.ShowTodayCircle = true;
      cal.Location = new System.Drawing.Point(btn.Left, btn.Top);
      this.Controls.Add(cal);
      // 表示しているフォーム上に、作成したコントロールを移動
      cal.BringToFront();
      // コントロール使用可とするプロパティを設定
      cal.Show();
      cal.Focus();
    }
    /// <summary>
    /// Dateを選択するためのKalender
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnWorkEnd_Click(object sender, EventArgs e) {
      // 新しい月表示コントロールを作成
      var cal = new MonthCalendar();
      var btn = sender as Button;
      // Same steps as btnStart_Click; only the Name differs, and it sends the date to txtWorkEnd.
      cal.Name = "calWorkEnd";
      cal.KeyDown += new System.Windows.Forms.KeyEventHandler(cal_KeyDown);
      cal.DateSelected += new System.Windows.Forms.DateRangeEventHandler(cal_DateSelected);
      cal.ShowToday = true;
      cal.ShowTodayCircle = true;
      // 大体の横サイズ
      // 自分の右端からカレンダーの横サイズを引いて、更に50引いた値
      var left = btn.Left + btn.Width - cal.Width - 50;
      cal.Location = new System.Drawing.Point(left, btn.Top);
      this.Controls.Add(cal);
      // 表示しているフォーム上に、作成したコントロールを移動
      cal.BringToFront();
      // コントロール使用可とするプロパティを設定
      cal.Show();
      cal.Focus();
    }
    /// <summary>
    /// Dateを選択して、入力値を表示する
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void cal_DateSelected(object sender, DateRangeEventArgs e) {
      // Only SelectionStart is used, so a range gives its first day, formatted like the creation
      // date. A calendar with any other Name changes no box but is still closed.
      var cal = sender as MonthCalendar;
      var txtDate = cal.SelectionStart.ToString("yyyy/MM/dd");
      switch (cal.Name) {
        case "calLimitDate":
          txtLimitDate.Text = txtDate;
          break;
        case "calStart":
          txtStart.Text = txtDate;
          break;
        case "calWorkStart":
          txtWorkStart.Text = txtDate;
          break;
        case "calWorkEnd":
          txtWorkEnd.Text = txtDate;
          break;
      }
      // The calendar is hidden and disposed after each pick, so the next button click starts with
      // a new one.
      cal.Hide();
      cal.Dispose();
    }
    /// <summary>
    /// KeyDown:Esc
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void cal_KeyDown(object sender, KeyEventArgs e) {
      var cal = sender as MonthCalendar;
      // Esc closes the calendar without changing any box; other keys reach the calendar as usual.
      if(e.KeyCode == System.Windows.Forms.Keys.Escape) {
        // Esc Key
        cal.Hide();
        cal.Dispose();
      }
    }
    /// <summary>
    /// どんなファイルでもエンコーディング
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public static System.Text.Encoding GetCode(byte[] bytes) {
      // Guesses a text encoding from raw bytes in four passes and returns the result of the first
      // pass that decides. The passes test for UTF-16 or binary, then plain ASCII, then escape
      // sequences, then score the three multibyte forms against each other. null means binary or
      // undecided.
      const byte bEscape = 0x1B;
      const byte bAt = 0x40;
      const byte bDollar = 0x24;
      const byte bAnd = 0x26;
      const byte bOpen = 0x28;    //'('
      const byte bB = 0x42;
      const byte bD = 0x44;
      const byte bJ = 0x4A;
      const byte bI = 0x49;

      int len = bytes.Length;
      byte b1, b2, b3, b4;

      Boolean isBinary = false;
      int i;
      // Any byte 0x00–0x06, 0x7F or 0xFF marks the data as binary. A 0x00 followed by a byte up to
      // 0x7F returns UTF-16 at once: "AB" stored as 41 00 42 00 hits 00 42 at index 1. The scan
      // continues after a binary byte, so a later such pair still returns UTF-16, while a 0x00 as
      // the last byte only marks binary.
      for (i = 0; i < len; i++) {
        b1 = bytes[i];
        if (b1 <= 0x06 || b1 == 0x7F || b1 == 0xFF) {
          //'バイナリファイルの場合
          isBinary = true;
          if (b1 == 0x00 && i < len - 1 && bytes[i + 1] <= 0x7F) {
            //'ワイド文字（１６進エンコードと思われる）
            return System.Text.Encoding.Unicode;
          }
        }
      }

      if (isBinary) {
        return null;    //'バイナリファイルの場合エンコード判別しない
      }
      //'--------------------------------------------------
      //'ＩＳＯ−２０２２ＪＰ若しくはＡＳＣＩＩか
      //'--------------------------------------------------
      Boolean isAscii = true;
      // Empty input, and input with no ESC and no byte at or above 0x80, is treated as ASCII.
      for (i = 0; i < len; i++) {
        b1 = bytes[i];
        if (b1 == bEscape || 0x80 <= b1) {
          isAscii = false;
          break;
        }
      }
      if (isAscii) {
        return System.Text.Encoding.ASCII;
      }
      // Each listed escape sequence returns the encoding the code marks as JIS, and ESC followed
      // by anything else is ignored. The checks against len keep the reads of the fourth and sixth
      // bytes inside the array.
      for (i = 0; i < len - 2; i++) {
        b1 = bytes[i];
        b2 = bytes[i + 1];
        b3 = bytes[i + 2];
        if (b1 == bEscape) {
          if (b2 == bDollar && b3 == bAt) {
            //'JIS_0208 1978
            //'JIS
            return System.Text.Encoding.GetEncoding(50220);

          }
          else if (b2 == bDollar && b3 == bB) {
            //'JIS_0208 1983
            //'JIS
            return System.Text.Encoding.GetEncoding(50220);
          }
          else if (b2 == bOpen && (b3 == bB || b3 == bJ)) {
            //'JIS_ASC
            //'JIS
            return System.Text.Encoding.GetEncoding(50220);
          }
          else if (b2 == bOpen && b3 == bI) {
            //'JIS_KANA
            //'JIS
            return System.Text.Encoding.GetEncoding(50220);
          }
          if (i < len - 3) {
            b4 = bytes[i + 3];
            if (b2 == bDollar && b3 == bOpen && b4 == bD) {
              //'JIS_0212
              //'JIS
              return System.Text.Encoding.GetEncoding(50220);
            }
            if (i < len - 5 &&
               b2 == bAnd && b3 == bAt && b4 == bEscape &&
               bytes[i + 4] == bDollar && bytes[i + 5] == bB) {
              //'JIS_0208 1990
              //'JIS
              return System.Text.Encoding.GetEncoding(50220);
            }
          }
        }
      }
      //'--------------------------------------------------
      //'ＥＵＣ若しくはシフトＪＩＳか
      //'--------------------------------------------------
      int sjis = 0;
      int euc = 0;
      int utf8 = 0;
      for (i = 0; i < len - 1; i++) {
        b1 = bytes[i];
        b2 = bytes[i + 1];
        if (((0x81 <= b1 && b1 <= 0x9F) || (0xE0 <= b1 && b1 <= 0xFC)) &&
            ((0x40 <= b2 && b2 <= 0x7E) || (0x80 <= b2 && b2 <= 0xFC))) {
          //'SJIS
          sjis += 2;
          i++;
        }
      }

      for (i = 0; i < len - 1; i++) {
        b1 = bytes[i];
        b2 = bytes[i + 1];
        if (((0xA1 <= b1 && b1 <= 0xFE) && (0xA1 <= b2 && b2 <= 0xFE)) ||
            (b1 == 0x8E && (0xA1 <= b2 && b2 <= 0xDF))) {
          //'EUC
          euc += 2;
          i++;
        }
        else if (i < len - 2) {
          b3 = bytes[i + 2];
          if (b1 == 0x8F && (0xA1 <= b2 && b2 <= 0xFE) &&
              (0xA1 <= b3 && b3 <= 0xFE)) {
            //'EUC
            euc += 3;
            i += 2;
          }
        }
      }
      for (i = 0; i < len - 1; i++) {
        b1 = bytes[i];
        b2 = bytes[i + 1];
        if ((0xC0 <= b1 && b1 <= 0xDF) && (0x80 <= b2 && b2 <= 0xBF)) {
          //'UTF8
          utf8 += 2;
          i++;
        }
        else if (i < len - 2) {
          b3 = bytes[i + 2];
          if ((0xE0 <= b1 && b1 <= 0xEF) && (0x80 <= b2 && b2 <= 0xBF) &&
              (0x80 <= b3 && b3 <= 0xBF)) {
            //'UTF8
            utf8 += 3;
            i += 2;
          }
        }
      }
      // A winner must beat both others strictly. Any tie at the top, including all three at zero,
      // falls through to null.
      if (euc > sjis && euc > utf8) {
        //'EUC
        return System.Text.Encoding.GetEncoding(51932);

      }
      else if (sjis > euc && sjis > utf8) {
        //'SJIS
        return System.Text.Encoding.GetEncoding(932);

      }
      else if (utf8 > euc && utf8 > sjis) {
        //'UTF8
        return System.Text.Encoding.UTF8;
      }

      return null;
    }
  }
}
