using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;

namespace KnowledgeFileManager
{
    public partial class FormBase : System.Windows.Forms.Form
    {
        /// <summary>
        /// Backing field for the ParentForm property below, which hides the read-only ParentForm
        /// inherited from the WinForms base: code holding a FormBase reference gets this settable
        /// field, while code holding a Form or Control reference still gets the base value.
        /// </summary>
        private FormBase _parentForm;
        private string _displayLanguage;

        /// <summary>
        /// 親フォーム
        /// </summary>
        public FormBase ParentForm
        {
            get { return _parentForm; }
            set { _parentForm = value; }
        }

        /// <summary>
        /// 表示言語
        /// </summary>
        public string Language
        {
            get { return _displayLanguage; }
            set { _displayLanguage = value; }
        }

        /// <summary>
        /// InitializeComponent creates the components container that the designer's Dispose
        /// releases when the form is disposed.
        /// </summary>
        public FormBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the full path of the entry assembly file, file name included; callers take
        /// Path.GetDirectoryName of it to locate setting.xml and the log files next to the
        /// executable.
        /// </summary>
        protected string MyPath()
        {
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
            return asm.Location;
        }

        /// <summary>
        /// 設定ファイルを読み取る
        /// </summary>
        /// <returns></returns>
        protected XmlDocument GetSetting()
        {
            // The settings are located from the executable's own location, not from the current
            // working directory, so starting the program from another folder still finds the same
            // file.
            string s = this.MyPath();

            XmlDocument xml = new XmlDocument();
            // Each call loads and parses the file again, with no caching, so edits to setting.xml
            // take effect on the next call; a missing or malformed file makes Load throw, and
            // every caller in this file calls GetSetting outside its try block, so that exception
            // reaches the caller's caller.
            xml.Load(Path.GetDirectoryName(s) + @"\setting.xml");

            return xml;
        }

        /// <summary>
        /// 画面編集
        /// </summary>
        /// <param name="myForm"></param>
        public void InitializeForm( Form myForm)
        {
            // Uses the control name of the form as FormId; the lookups inside the two-argument
            // overload key on myForm.Name in either case.
            InitializeForm(myForm, myForm.Name);
        }

        /// <summary>
        /// 画面編集
        /// </summary>
        /// <param name="myForm"></param>
        /// <param name="FormId"></param>
        public void InitializeForm(Form myForm, string FormId)
        {
            // This call sits outside the try below, so a missing or unreadable setting.xml is not
            // turned into a message box here but propagates to whoever called InitializeForm.
            XmlDocument xml = GetSetting();
            string displayLanguage;

            // The cast throws InvalidCastException when myForm is a plain Form rather than a
            // FormBase; the catch then falls back to "jpn". A FormBase whose Language was never
            // set passes through as null instead of taking the fallback.
            try
            {
                displayLanguage = ((KnowledgeFileManager.FormBase)myForm).Language;
            }
            catch
            {
                displayLanguage = "jpn";
            }

            XmlNodeList xmlNodeList;

            // One try covers both passes: any exception shown here aborts everything after it, so
            // a failure in the common section also means the language section is never applied to
            // the form.
            try
            {
                //共通設定行の取得
                xml.SelectNodes(@"/setting/common");

                //一般
                xmlNodeList = xml.SelectNodes(@"/setting/common/general");
                // Base font for the common pass: every font child of /setting/common/general is
                // handed to ReadXmlNodeList in document order, and SetScreenControl later seeds
                // each per-control font from this object.
                FontSetting generalFont = new FontSetting();
                // When the common general node is absent, xmlNodeList[0] is null and the access to
                // ChildNodes throws, which the catch below reports before any setting is applied.
                foreach (XmlNode xn in xmlNodeList[0].ChildNodes)
                {
                    if (xn.Name == "font")
                    {
                        //フォント設定値補充
                        generalFont.ReadXmlNodeList(xn);
                    }
                }

                //共通設定,Form個別設定
                xmlNodeList = xml.SelectNodes(@"/setting/common/form[@id='" + myForm.Name + "']");
                // A form with no common entry is skipped silently here, whereas a missing language
                // entry further down is reported to the user.
                if (xmlNodeList.Count > 0)
                {
                    //フォームの内容を編集
                    this.SetScreenControl(myForm, FormId, xmlNodeList.Item(0), generalFont);
                }

                //言語設定行の取得
                xml.SelectNodes(@"/setting/localize[@lang='" + displayLanguage + "']");

                //一般
                xmlNodeList = xml.SelectNodes(@"/setting/localize[@lang='" + displayLanguage + "']/general");
                // The language pass starts from its own FontSetting built only from the localize
                // general node; it does not inherit values from generalFont, so controls styled in
                // this pass use the language defaults as their base.
                FontSetting languageFont = new FontSetting();
                foreach (XmlNode xn in xmlNodeList[0].ChildNodes)
                {
                    if (xn.Name == "font")
                    {
                        //フォント設定値補充
                        languageFont.ReadXmlNodeList(xn);
                    }
                }

                //言語設定
                xmlNodeList = xml.SelectNodes(@"/setting/localize[@lang='" + displayLanguage + "']/form[@id='" + myForm.Name + "']");
                // When the language section has no entry for this form, the user sees an error and
                // the method returns; settings already applied in the common pass stay on the
                // form.
                if (xmlNodeList.Count == 0)
                {
                    MessageBox.Show("フォーム " + myForm.Name + " に対する言語'" + displayLanguage + "'の定義が見つかりませんでした。", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }


                //フォームの内容を編集
                this.SetScreenControl(myForm, FormId, xmlNodeList.Item(0), languageFont);
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, with no caption or icon, and the method
                // then returns normally, so the caller cannot tell that setup stopped part-way.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// フォームの内容を編集
        /// </summary>
        /// <param name="myForm"></param>
        /// <param name="refNode"></param>
        public void SetScreenControl(Form myForm, string FormId, XmlNode refNode, FontSetting generalFont)
        {
            // Walks the direct children of the form's entry and dispatches on each element's
            // LocalName; names not listed below are ignored, and children are applied in document
            // order, so a later entry for the same control wins. Controls are located with
            // Controls.Find(id, true), which searches nested containers too and uses the first
            // match. The generalFont argument is the base from which each font element below
            // starts before its own values are read.
            foreach (XmlNode xn2 in refNode)
            {
                string key = xn2.LocalName;
                switch (key)
                {
                    case "title":
                        {
                            // The title element replaces the window caption; when both passes
                            // define one, the language pass runs second and its title is the one
                            // shown.
                            myForm.Text = xn2.InnerText;
                        }
                        break;
                    case "buttons":
                        {
                            foreach (XmlNode xn1 in xn2.ChildNodes)
                            {
                                // Comment nodes carry no attributes, so they must be skipped
                                // before the id attribute is read; any other child is expected to
                                // be an element with an id.
                                if (!xn1.Name.Equals(@"#comment"))
                                {
                                    // A child without an id attribute makes this access throw, and
                                    // under InitializeForm that ends the rest of the setup for
                                    // this form.
                                    string xn1_id = xn1.Attributes["id"].Value;
                                    // An id that matches no control on the form is skipped without
                                    // any message, so a typo in the settings simply leaves that
                                    // control unchanged.
                                    if (myForm.Controls.Find(xn1_id, true).Count() != 0)
                                    {
                                        System.Windows.Forms.Control control = myForm.Controls.Find(xn1_id, true)[0];
                                        foreach (XmlNode xn0 in xn1.ChildNodes)
                                        {
                                            switch (xn0.Name)
                                            {
                                                case "text":
                                                    {
                                                        // A messageid attribute takes precedence over the
                                                        // element's own text; the message is looked up in
                                                        // the language of the form this method runs on, not
                                                        // that of myForm.
                                                        if (xn0.Attributes["messageid"] != null)
                                                        {
                                                            control.Text = GetMessage(xn0.Attributes["messageid"].Value);
                                                        }
                                                        else
                                                        {
                                                            control.Text = xn0.InnerText;
                                                        }
                                                    }
                                                    break;
                                                case "font":
                                                    {
                                                        // A fresh FontSetting is built from generalFont for
                                                        // each font element, and ReadXmlNodeList then
                                                        // applies this element's own font values on top of
                                                        // it.
                                                        FontSetting myFont = new FontSetting(generalFont);
                                                        myFont.ReadXmlNodeList(xn0);

                                                        // The size goes through cFloat, so a size text that
                                                        // does not parse becomes 0, and Font rejects a size
                                                        // of 0 or less with an ArgumentException, which
                                                        // InitializeForm reports.
                                                        control.Font = new Font(myFont.FontName,
                                                                            KnowledgeFileManager.FormBase.cFloat(myFont.FontSize),
                                                                            myFont.FontStyle);
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Labels accept the same text and font elements as buttons, and additionally
                    // backcolor and forecolor.
                    case "labels":
                        {
                            foreach (XmlNode xn1 in xn2.ChildNodes)
                            {
                                if (!xn1.Name.Equals(@"#comment"))
                                {
                                    string xn1_id = xn1.Attributes["id"].Value;
                                    if (myForm.Controls.Find(xn1_id, true).Count() != 0)
                                    {
                                        System.Windows.Forms.Control control = myForm.Controls.Find(xn1_id, true)[0];
                                        foreach (XmlNode xn0 in xn1.ChildNodes)
                                        {
                                            switch (xn0.Name)
                                            {
                                                case "text":
                                                    {
                                                        if (xn0.Attributes["messageid"] != null)
                                                        {
                                                            control.Text = GetMessage(xn0.Attributes["messageid"].Value);
                                                        }
                                                        else
                                                        {
                                                            control.Text = xn0.InnerText;
                                                        }
                                                    }
                                                    break;
                                                case "font":
                                                    {
                                                        FontSetting myFont = new FontSetting(generalFont);
                                                        myFont.ReadXmlNodeList(xn0);

                                                        control.Font = new Font(myFont.FontName,
                                                                            KnowledgeFileManager.FormBase.cFloat(myFont.FontSize),
                                                                            myFont.FontStyle);
                                                    }
                                                    break;
                                                case "backcolor":
                                                    {
                                                        string colorName = xn0.InnerText;
                                                        // ColorTranslator.FromHtml reads "#RRGGBB" as an
                                                        // opaque colour and "0x" as a hex value. For
                                                        // example, "#FF0000" is red.
                                                        if (colorName.StartsWith("#") || colorName.StartsWith("0x"))
                                                        {
                                                            control.BackColor = System.Drawing.ColorTranslator.FromHtml(colorName);
                                                        }
                                                        else
                                                        {
                                                            // Any value without a # or 0x prefix is treated as a
                                                            // colour name, such as Red or Window, and resolved
                                                            // by Color.FromName.
                                                            control.BackColor = System.Drawing.Color.FromName(colorName);
                                                        }
                                                    }
                                                    break;
                                                case "forecolor":
                                                    {
                                                        string colorName = xn1["forecolor"].InnerText;
                                                        if (colorName.StartsWith("#") || colorName.StartsWith("0x"))
                                                        {
                                                            control.ForeColor = System.Drawing.ColorTranslator.FromHtml(colorName);
                                                        }
                                                        else
                                                        {
                                                            control.ForeColor = System.Drawing.Color.FromName(colorName);
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Each list entry names a control that is used as a ComboBox; the optional
                    // type attribute chooses its drop-down style before any items or font are
                    // applied.
                    case "lists":
                        {
                            foreach (XmlNode xn1 in xn2.ChildNodes)
                            {
                                if (!xn1.Name.Equals(@"#comment"))
                                {
                                    string xn1_id = xn1.Attributes["id"].Value;

                                    if (myForm.Controls.Find(xn1_id, true).Count() != 0)
                                    {
                                        ComboBox control = myForm.Controls.Find(xn1_id, true)[0] as ComboBox;

                                        if (xn1.Attributes["type"] != null)
                                        {
                                            switch (xn1.Attributes["type"].Value)
                                            {
                                                case "DropDownList":
                                                    // Only the three exact spellings DropDownList,
                                                    // DropDown and Simple are recognised; any other type
                                                    // value leaves the style the control already had.
                                                    control.DropDownStyle = ComboBoxStyle.DropDownList;
                                                    break;
                                                case "DropDown":
                                                    control.DropDownStyle = ComboBoxStyle.DropDown;
                                                    break;
                                                case "Simple":
                                                    control.DropDownStyle = ComboBoxStyle.Simple;
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            // Without a type attribute the list becomes
                                            // DropDownList, so the user can only pick from the
                                            // items and cannot type a value.
                                            control.DropDownStyle = ComboBoxStyle.DropDownList;
                                        }


                                        foreach (XmlNode xn0 in xn1.ChildNodes)
                                        {
                                            switch (xn0.Name)
                                            {
                                                case "items":
                                                    {
                                                        // Items are taken from the first items element of
                                                        // the list entry; each child becomes one entry,
                                                        // resolved through GetMessage when it has a
                                                        // messageid and otherwise taken from its inner text.
                                                        XmlNodeList items = xn1.SelectNodes(@"items");
                                                        foreach (XmlNode xnItem in items[0])
                                                        {
                                                            if (xnItem.Attributes["messageid"] != null)
                                                            {
                                                                // Items.Add appends without clearing, so
                                                                // designer-defined items stay, and when both the
                                                                // common and the language entries define items for
                                                                // the same list, both sets end up in it, common ones
                                                                // first.
                                                                control.Items.Add(GetMessage(xnItem.Attributes["messageid"].Value));
                                                            }
                                                            else
                                                            {
                                                                control.Items.Add(xnItem.InnerText);
                                                            }
                                                        }
                                                        // After filling, the first item is selected whenever
                                                        // the list is not empty; with items from both
                                                        // passes, that is the first common item.
                                                        if (control.Items.Count > 0)
                                                        {
                                                            control.SelectedIndex = 0;
                                                        }
                                                    }
                                                    break;
                                                case "font":
                                                    {
                                                        FontSetting myFont = new FontSetting(generalFont);
                                                        myFont.ReadXmlNodeList(xn0);

                                                        control.Font = new Font(myFont.FontName,
                                                                            KnowledgeFileManager.FormBase.cFloat(myFont.FontSize),
                                                                            myFont.FontStyle);
                                                    }
                                                    break;
                                                case "backcolor":
                                                    {
                                                        string colorName = xn0.InnerText;
                                                        if (colorName.StartsWith("#") || colorName.StartsWith("0x"))
                                                        {
                                                            control.BackColor = System.Drawing.ColorTranslator.FromHtml(colorName);
                                                        }
                                                        else
                                                        {
                                                            control.BackColor = System.Drawing.Color.FromName(colorName);
                                                        }
                                                    }
                                                    break;
                                                case "forecolor":
                                                    {
                                                        string colorName = xn1["forecolor"].InnerText;
                                                        if (colorName.StartsWith("#") || colorName.StartsWith("0x"))
                                                        {
                                                            control.ForeColor = System.Drawing.ColorTranslator.FromHtml(colorName);
                                                        }
                                                        else
                                                        {
                                                            control.ForeColor = System.Drawing.Color.FromName(colorName);
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Builds a row of radio buttons inside the TableLayoutPanel named by tableid;
                    // btnid is the name prefix for the generated buttons, and the optional
                    // defaultindex names the index attribute of the button to pre-check.
                    case "groupbuttons":
                        {
                            foreach (XmlNode xn1 in xn2.ChildNodes)
                            {
                                if (!xn1.Name.Equals(@"#comment"))
                                {
                                    string tableID = xn1.Attributes["tableid"].Value;
                                    string btnID = xn1.Attributes["btnid"].Value;
                                    string defaultIndex = string.Empty;
                                    if (xn1.Attributes["defaultindex"] != null)
                                    {
                                        defaultIndex = xn1.Attributes["defaultindex"].Value;
                                    }

                                    if (myForm.Controls.Find(tableID, true).Count() != 0)
                                    {
                                        System.Windows.Forms.TableLayoutPanel control = myForm.Controls.Find(tableID, true)[0] as System.Windows.Forms.TableLayoutPanel;
                                        // The panel is reset to a single row and its column styles
                                        // are cleared here, and the items case below then adds one
                                        // style per item node.
                                        control.RowCount = 1;
                                        control.ColumnStyles.Clear();

                                        foreach (XmlNode xn0 in xn1.ChildNodes)
                                        {
                                            switch (xn0.Name)
                                            {
                                                case "items":
                                                    {
                                                        if (xn0.ChildNodes.Count > 0)
                                                        {
                                                            // The column count equals the number of child nodes
                                                            // under items, comment nodes included, and every
                                                            // column starts as AutoSize; for example, three item
                                                            // elements give three AutoSize columns.
                                                            control.ColumnCount = xn0.ChildNodes.Count;

                                                            int i = 0;
                                                            while (i < control.ColumnCount)
                                                            {
                                                                System.Windows.Forms.ColumnStyle cs = new System.Windows.Forms.ColumnStyle();
                                                                cs.SizeType = System.Windows.Forms.SizeType.AutoSize;
                                                                control.ColumnStyles.Add(cs);

                                                                i++;
                                                            }

                                                            foreach (XmlNode xnItem in xn0.ChildNodes)
                                                            {
                                                                // Items without an index attribute, or with one that
                                                                // does not parse as an integer, create no button but
                                                                // still count towards the column count set above.
                                                                if (xnItem.Attributes["index"] != null)
                                                                {
                                                                    string number = xnItem.Attributes["index"].Value;
                                                                    int columnIndex = 0;
                                                                    if (int.TryParse(number, out columnIndex))
                                                                    {
                                                                        System.Windows.Forms.SizeType sizeType = System.Windows.Forms.SizeType.AutoSize;
                                                                        int itemWidth = 0;
                                                                        if (xnItem.Attributes["width"] != null)
                                                                        {
                                                                            // A width ending in % gives a percentage column and
                                                                            // a bare number gives a fixed pixel width; for
                                                                            // example, "25%" becomes Percent 25 and "120"
                                                                            // becomes Absolute 120. A width that cInt cannot
                                                                            // parse becomes 0.
                                                                            if (xnItem.Attributes["width"].Value.Contains("%"))
                                                                            {
                                                                                itemWidth = KnowledgeFileManager.FormBase.cInt(xnItem.Attributes["width"].Value.Replace("%", ""));
                                                                                sizeType = System.Windows.Forms.SizeType.Percent;
                                                                            }
                                                                            else
                                                                            {
                                                                                itemWidth = KnowledgeFileManager.FormBase.cInt(xnItem.Attributes["width"].Value);
                                                                                sizeType = System.Windows.Forms.SizeType.Absolute;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            sizeType = System.Windows.Forms.SizeType.AutoSize;
                                                                        }

                                                                        System.Windows.Forms.RadioButton rb = new RadioButton();
                                                                        if (xnItem.Attributes["messageid"] != null)
                                                                        {
                                                                            rb.Text = GetMessage(xnItem.Attributes["messageid"].Value);
                                                                        }
                                                                        else
                                                                        {
                                                                            rb.Text = xnItem.InnerText;
                                                                        }
                                                                        rb.Visible = true;
                                                                        // The button is named btnid followed by the index,
                                                                        // so btnid "rbMode" with index "2" gives "rbMode2";
                                                                        // the font case below relies on this prefix to find
                                                                        // the buttons again.
                                                                        rb.Name = btnID + columnIndex.ToString().Trim();
                                                                        rb.Dock = System.Windows.Forms.DockStyle.Left;  //左詰め表示
                                                                        rb.TabStop = true;

                                                                        // The index and defaultindex are compared as
                                                                        // strings, so a defaultindex of "1" checks the
                                                                        // button whose index is written "1" but not one
                                                                        // written "01".
                                                                        if (number.Equals(defaultIndex))
                                                                        {
                                                                            rb.Checked = true;
                                                                        }

                                                                        // The button goes into the column given by its index
                                                                        // on row 0; the order of the item elements in the
                                                                        // file does not matter.
                                                                        control.Controls.Add(rb, columnIndex, 0);

                                                                        // ColumnStyles holds exactly one entry per item
                                                                        // node, so an index at or above that count throws
                                                                        // here after the button has already been added, and
                                                                        // the error is reported by InitializeForm.
                                                                        control.ColumnStyles[columnIndex].SizeType = sizeType;
                                                                        if (sizeType == System.Windows.Forms.SizeType.AutoSize)
                                                                        {
                                                                            control.ColumnStyles[columnIndex].Width = 0;
                                                                        }
                                                                        else
                                                                        {
                                                                            control.ColumnStyles[columnIndex].Width = itemWidth;
                                                                        }

                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                                case "font":
                                                    {
                                                        FontSetting myFont = new FontSetting(generalFont);
                                                        myFont.ReadXmlNodeList(xn0);

                                                        // GetAllControls walks the controls of the instance
                                                        // this method runs on, and the loop then takes every
                                                        // control whose name begins with btnid, in name
                                                        // order; a font element must therefore follow items
                                                        // in the file to reach the buttons just created.
                                                        System.Windows.Forms.Control[] ctrList = GetAllControls(this);

                                                        foreach (System.Windows.Forms.Control ctr in ctrList.Where(ctrl => ctrl.Name.StartsWith(btnID)).OrderBy(ctrl => ctrl.Name))
                                                        {
                                                            // Every control whose name starts with btnid is
                                                            // treated as a RadioButton, so the prefix must not
                                                            // be shared with controls of another type; a prefix
                                                            // of "rb" also matches names such as "rbMode1".
                                                            System.Windows.Forms.RadioButton rb0 = ctr as System.Windows.Forms.RadioButton;

                                                            rb0.Font = new Font(myFont.FontName,
                                                                        KnowledgeFileManager.FormBase.cFloat(myFont.FontSize),
                                                                        myFont.FontStyle);
                                                        }
                                                    }
                                                    break;

                                            }
                                        }

                                        // Refresh invalidates the panel and Update repaints it at
                                        // once, so the rebuilt row is drawn before setup
                                        // continues.
                                        control.Refresh();
                                        control.Update();
                                    }
                                }
                            }
                        }
                        break;
                    // Sets header text, width and visibility of existing DataGridView columns;
                    // every child of a grid entry must carry id, width and visible attributes, and
                    // a missing one throws.
                    case "gridcolumns":
                        {
                            foreach (XmlNode xn1 in xn2.ChildNodes)
                            {
                                if (!xn1.Name.Equals(@"#comment"))
                                {
                                    string xn1_id = xn1.Attributes["id"].Value;
                                    if (myForm.Controls.Find(xn1_id, true).Count() != 0)
                                    {
                                        System.Windows.Forms.DataGridView control = myForm.Controls.Find(xn1_id, true)[0] as System.Windows.Forms.DataGridView;
                                        if (xn1.ChildNodes.Count > 0)
                                        {
                                            foreach (XmlNode xn0 in xn1.ChildNodes)
                                            {
                                                // The column is addressed by position, not by name,
                                                // so id "0" is the first column; an id that cInt
                                                // cannot parse also becomes 0 and therefore targets
                                                // the first column.
                                                int iID = KnowledgeFileManager.FormBase.cInt(xn0.Attributes["id"].Value);

                                                if (xn0.Attributes["messageid"] != null)
                                                {
                                                    control.Columns[iID].HeaderText = GetMessage(xn0.Attributes["messageid"].Value);
                                                }
                                                else
                                                {
                                                    control.Columns[iID].HeaderText = xn0.InnerText;
                                                }
                                                control.Columns[iID].Width = KnowledgeFileManager.FormBase.cInt(xn0.Attributes["width"].Value);
                                                // cBool accepts only true or false in any letter
                                                // case, so "True" shows the column while "1" or
                                                // "yes" hides it.
                                                control.Columns[iID].Visible = KnowledgeFileManager.FormBase.cBool(xn0.Attributes["visible"].Value);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Text box entries accept font, readonly, backcolor and forecolor; here
                    // forecolor is read from the forecolor element itself, like backcolor.
                    case "textboxs":
                        {
                            foreach (XmlNode xn1 in xn2.ChildNodes)
                            {
                                if (!xn1.Name.Equals(@"#comment"))
                                {
                                    string xn1_id = xn1.Attributes["id"].Value;
                                    if (myForm.Controls.Find(xn1_id, true).Count() != 0)
                                    {
                                        System.Windows.Forms.TextBox control = myForm.Controls.Find(xn1_id, true)[0] as System.Windows.Forms.TextBox;
                                        foreach (XmlNode xn0 in xn1.ChildNodes)
                                        {
                                            switch (xn0.Name)
                                            {
                                                case "font":
                                                    {
                                                        FontSetting myFont = new FontSetting(generalFont);
                                                        myFont.ReadXmlNodeList(xn0);

                                                        control.Font = new Font(myFont.FontName,
                                                                            KnowledgeFileManager.FormBase.cFloat(myFont.FontSize),
                                                                            myFont.FontStyle);
                                                    }
                                                    break;
                                                case "readonly":
                                                    {
                                                        // readonly goes through cBool, so only a
                                                        // case-insensitive true makes the box read-only, and
                                                        // every other value makes it editable.
                                                        control.ReadOnly = KnowledgeFileManager.FormBase.cBool(xn0.InnerText);
                                                    }
                                                    break;
                                                case "backcolor":
                                                    {
                                                        string colorName = xn0.InnerText;
                                                        if (colorName.StartsWith("#") || colorName.StartsWith("0x"))
                                                        {
                                                            control.BackColor = System.Drawing.ColorTranslator.FromHtml(colorName);
                                                        }
                                                        else
                                                        {
                                                            control.BackColor = System.Drawing.Color.FromName(colorName);
                                                        }
                                                    }
                                                    break;
                                                case "forecolor":
                                                    {
                                                        string colorName = xn0.InnerText;
                                                        if (colorName.StartsWith("#") || colorName.StartsWith("0x"))
                                                        {
                                                            control.ForeColor = System.Drawing.ColorTranslator.FromHtml(colorName);
                                                        }
                                                        else
                                                        {
                                                            control.ForeColor = System.Drawing.Color.FromName(colorName);
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Catch-all for controls of any type that need only their text or font set;
                    // colours and other settings are not handled in this group.
                    case "othercontrols":
                        {
                            foreach (XmlNode xn1 in xn2.ChildNodes)
                            {
                                if (!xn1.Name.Equals(@"#comment"))
                                {
                                    string xn1_id = xn1.Attributes["id"].Value;
                                    if (myForm.Controls.Find(xn1_id, true).Count() != 0)
                                    {
                                        System.Windows.Forms.Control control = myForm.Controls.Find(xn1_id, true)[0];
                                        foreach (XmlNode xn0 in xn1.ChildNodes)
                                        {
                                            switch (xn0.Name)
                                            {
                                                case "text":
                                                    {
                                                        if (xn0.Attributes["messageid"] != null)
                                                        {
                                                            control.Text = GetMessage(xn0.Attributes["messageid"].Value);
                                                        }
                                                        else
                                                        {
                                                            control.Text = xn0.InnerText;
                                                        }
                                                    }
                                                    break;
                                                case "font":
                                                    {
                                                        FontSetting myFont = new FontSetting(generalFont);
                                                        myFont.ReadXmlNodeList(xn0);

                                                        control.Font = new Font(myFont.FontName,
                                                                            KnowledgeFileManager.FormBase.cFloat(myFont.FontSize),
                                                                            myFont.FontStyle);
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// ドキュメントに組み込まれたプロパティを取得する
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static string GetCustomProperty(string fileName, string propertyName)
        {
            // Returns the text of the first custom property whose name equals propertyName,
            // compared case-sensitively, or null when the document has no custom properties part
            // or no such property. The text is that of the typed value element, so an integer
            // property holding 5 gives "5" and a boolean gives "true" or "false". Every child of
            // the Properties element is cast to CustomDocumentProperty in the query.
            string result = null;

            // Opened read-only: it only reads, and under Mono a file opened for writing is saved
            // again when it is closed.
            using (DocumentFormat.OpenXml.Packaging.WordprocessingDocument document = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(fileName, false))
            {
                DocumentFormat.OpenXml.Packaging.CustomFilePropertiesPart customFilePropertiesPart = document.CustomFilePropertiesPart;
                if (customFilePropertiesPart != null)
                {
                    DocumentFormat.OpenXml.CustomProperties.Properties props = customFilePropertiesPart.Properties;

                    // 同じ名前のプロパティの値を返す
                    var findObj = from p in props
                                  where ((DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty)p).Name.Value == propertyName
                                  select p;
                    // When several properties share the name, only the first in document order is
                    // returned.
                    DocumentFormat.OpenXml.OpenXmlElement oneObj = findObj.FirstOrDefault();
                    if (oneObj != null)
                    {
                        result = oneObj.InnerText;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Selects which typed value element SetCustomProperty writes and which runtime type
        /// propertyValue must have for it.
        /// </summary>
        public enum PropertyTypes
        {
            YesNo = 0,
            Text = 1,
            DateTime = 2,
            NumberInteger = 3,
            NumberDouble = 4
        }


        /// <summary>
        /// ドキュメントにプロパティを組み込む
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="propertyName"></param>
        /// <param name="propertyType"></param>
        public static string SetCustomProperty(string fileName, string propertyName, object propertyValue, PropertyTypes propertyType)
        {
            // The property is built and validated before the file is opened, so a value of the
            // wrong type throws without touching the document. The return value is the text of the
            // property that was replaced, or null when none had that name.
            string result = null;

            // 組み込むプロパティの生成
            DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty prop = new DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty();
            bool valueSetSucceeded = false;
            switch (propertyType)
            {
                case PropertyTypes.DateTime:
                    // Only an actual DateTime is accepted; a string holding a date text leaves
                    // valueSetSucceeded false and leads to the exception below.
                    if (propertyValue is DateTime)
                    {
                        // The "s" format gives yyyy-MM-ddTHH:mm:ss with no offset, and the literal
                        // Z labels that value as UTC, so the DateTime is converted to UTC first.
                        prop.VTFileTime = new DocumentFormat.OpenXml.VariantTypes.VTFileTime(String.Format("{0:s}Z", Convert.ToDateTime(propertyValue).ToUniversalTime()));
                        valueSetSucceeded = true;
                    }
                    break;

                case PropertyTypes.NumberInteger:
                    // The type check is exact: a long or short value, even a small one such as 5L,
                    // is rejected, as are strings holding digits.
                    if (propertyValue is System.Int32)
                    {
                        prop.VTInt32 = new DocumentFormat.OpenXml.VariantTypes.VTInt32(propertyValue.ToString());
                        valueSetSucceeded = true;
                    }
                    break;

                case PropertyTypes.NumberDouble:
                    // Only a boxed double passes; a float or decimal value is rejected.
                    if (propertyValue is double)
                    {
                        prop.VTFloat = new DocumentFormat.OpenXml.VariantTypes.VTFloat(propertyValue.ToString());
                        valueSetSucceeded = true;
                    }
                    break;

                case PropertyTypes.Text:
                    // Text accepts any object and stores its ToString result, so a number or date
                    // passed as Text is stored in its string form; a null value makes ToString
                    // throw.
                    prop.VTLPWSTR = new DocumentFormat.OpenXml.VariantTypes.VTLPWSTR(propertyValue.ToString());
                    valueSetSucceeded = true;
                    break;

                case PropertyTypes.YesNo:
                    if (propertyValue is bool)
                    {
                        // Booleans are written in lower case, "true" or "false".
                        prop.VTBool = new DocumentFormat.OpenXml.VariantTypes.VTBool(Convert.ToBoolean(propertyValue).ToString().ToLower());
                        valueSetSucceeded = true;
                    }
                    break;
            }
            // Reached for every type mismatch; the message names the argument, and the document
            // has not been opened at this point.
            if (!valueSetSucceeded) throw new InvalidDataException("propertyValue");

            // Every property written by this method carries this same FormatId.
            prop.FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
            prop.Name = propertyName;

            using (DocumentFormat.OpenXml.Packaging.WordprocessingDocument document = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(fileName, true))
            {
                // ドキュメントにプロパティを組み込む
                DocumentFormat.OpenXml.Packaging.CustomFilePropertiesPart customFilePropertiesPart;

                customFilePropertiesPart = document.CustomFilePropertiesPart;
                // A document without custom properties gets a new part with an empty Properties
                // root, so the first property can be appended.
                if (customFilePropertiesPart == null)
                {
                    customFilePropertiesPart = document.AddCustomFilePropertiesPart();
                    customFilePropertiesPart.Properties = new DocumentFormat.OpenXml.CustomProperties.Properties();
                }

                DocumentFormat.OpenXml.CustomProperties.Properties props = customFilePropertiesPart.Properties;

                // When an existing part has no Properties root, nothing is written and null is
                // returned.
                if (props != null)
                {
                    // 同じ名前のプロパティがあったら削除する
                    var delObj = from p in props
                                 where ((DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty)p).Name.Value == propertyName
                                 select p;
                    DocumentFormat.OpenXml.OpenXmlElement oneObj;

                    // Only the first property with the same name is removed; further duplicates
                    // stay in the document beside the new one.
                    oneObj = delObj.FirstOrDefault();
                    if (oneObj != null)
                    {
                        result = oneObj.InnerText;
                        oneObj.Remove();
                    }

                    // ドキュメントにプロパティを組み込む
                    props.AppendChild(prop);

                    // プロパティに一意なプロパティIDを再割りふり
                    int pid = 2;
                    // After the new property is appended at the end, every property is renumbered
                    // consecutively from 2 in document order; for example, with three properties
                    // they get 2, 3 and 4, and the new one holds the highest ID.
                    foreach (DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty oneProp in props)
                    {
                        oneProp.PropertyId = pid++;
                    }

                    // Writes the changed Properties element back into its part before the document
                    // is closed by the using block.
                    props.Save();
                }


            }

            // Callers can compare this with the value they wrote to see what was replaced; null
            // means the name was new or no properties part was present.
            return result;
        }

        /// <summary>
        /// languageX/message/messageID の文字列を返却
        /// </summary>
        /// <param name="messageId"></param>
        public string GetMessage(string messageId)
        {
            // The settings file is loaded again on every call, outside the try, so a missing file
            // throws to the caller instead of showing a message box.
            XmlDocument xml = GetSetting();

            string message = string.Empty;
            try
            {
                xml.SelectNodes(@"/setting/localize[@lang='" + Language + "']");

                //言語設定
                XmlNodeList xmlNodeList = xml.SelectNodes(@"/setting/localize[@lang='" + Language + "']/messages/message[@id='" + messageId + "']");
                // A missing message id is reported to the user and yields an empty string, so a
                // control whose text uses that id ends up blank.
                if (xmlNodeList.Count == 0)
                {
                    MessageBox.Show("メッセージ定義(langage:" + Language + " / id:" + messageId + ")が見つかりませんでした。", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return string.Empty;
                }

                // When several messages share the id, the first in document order is used.
                message = xmlNodeList.Item(0).InnerText;
            }
            catch (Exception ex)
            {
                // Any other exception shows only its message, and the method returns the empty
                // string it started with.
                MessageBox.Show(ex.Message);
            }

            return message;
        }

        /// <summary>
        /// executeTopにはFORMを指定する。
        /// </summary>
        /// <param name="top"></param>
        /// <returns></returns>
        public System.Windows.Forms.Control[] GetAllControls(Control top)
        {
            // Collects every descendant of top depth-first, with each control listed before its
            // own children and top itself left out; for example, a form holding panel P, which
            // holds button B, followed by label L gives P, B, L.
            System.Collections.ArrayList controlsObj = new System.Collections.ArrayList();

            foreach (System.Windows.Forms.Control childCtrl in top.Controls)
            {
                controlsObj.Add(childCtrl);

                controlsObj.AddRange(GetAllControls(childCtrl));
            }

            return (System.Windows.Forms.Control[])controlsObj.ToArray(typeof(System.Windows.Forms.Control));
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, and the result is trimmed, so " 42 "
        /// becomes "42"; the catch guards against a ToString override that throws.
        /// </summary>
        public static string cStr(object vInobj)
        {
            string retStr = "";
            try { retStr = Convert.ToString(vInobj).Trim(); } catch { retStr = ""; }
            return retStr;

        }

        /// <summary>
        /// TryParse sets the result to 0 on failure, so " 42 " gives 42, while "4.5", "" and values
        /// beyond the Int32 range all give 0.
        /// </summary>
        public static int cInt(object vInobj)
        {
            int retInt = 0;
            try { int.TryParse(cStr(vInobj), out retInt); } catch { retInt = 0; }
            return retInt;


        }

        /// <summary>
        /// Parsing follows the current culture's number format; text that does not parse, such as
        /// "" or "abc", gives 0.
        /// </summary>
        public static float cFloat(object vInobj)
        {
            float retFloat = 0;

            try { float.TryParse(cStr(vInobj), out retFloat); } catch { retFloat = 0; }
            return retFloat;


        }

        /// <summary>
        /// Accepts true or false in any letter case after trimming; "1", "yes" and empty text all
        /// give false.
        /// </summary>
        public static bool cBool(object vInobj)
        {
            bool retBool = false;

            try { bool.TryParse(cStr(vInobj), out retBool); } catch { retBool = false; }
            return retBool;

        }


        /// <summary>
        /// 指定されたファイル名を検査して不正な文字が含まれて入る場合は、Trueを返します。
        /// 不正な文字はOSや使用言語によって変わり、デスクトップフォントかそうでないか
        /// でも変わります。(デスクトップフォントの場合全件数が少なくなります。
        /// </summary>
        /// <param name="sourceName">対象ファイル名</param>
        /// <returns>False：承認文字</returns>
        public bool InvalidFilename(string sourceName)
        {
            // Returns true as soon as any character of the name is in the platform's invalid
            // file-name set; for example, "a/b.txt" gives true and "a.txt" gives false. A null
            // name throws.
            bool result = false;
            char[] InvalidFileNameCharCollection = System.IO.Path.GetInvalidFileNameChars();
            result = sourceName.IndexOfAny(InvalidFileNameCharCollection) >= 0;
            return result;
        }

        private string LogFileName()
        {
            // The name is the executable's directory plus Log, the local date as eight digits and
            // the .LOG extension; it is computed on every write, so entries made after midnight go
            // to the next day's file.
            string logFile = System.IO.Path.GetDirectoryName(MyPath()) + "\\Log" + System.DateTime.Now.ToString("yyyyMMdd") + ".LOG";
            return logFile;
        }

        public void LogWrite(string[] messages)
        {
            // Opens the file once for all messages in append mode, creating it when missing, so
            // the whole batch lands in one file even across midnight, and the writer is closed
            // when the block ends.
            using (System.IO.StreamWriter logFile = new System.IO.StreamWriter(LogFileName(), true))
            {
                foreach (string message in messages)
                {
                    this.LogWrite(logFile, message);
                }
            }
        }

        public void LogWrite(string message)
        {
            // Opens, appends one line and closes the file on every call, so the entry is flushed
            // to disk before the method returns.
            using (System.IO.StreamWriter logFile = new System.IO.StreamWriter(LogFileName(), true))
            {
                this.LogWrite(logFile, message);
            }
        }

        public void LogWrite(System.IO.StreamWriter file, string message)
        {
            // Each line begins with the timestamp in brackets followed directly by the message,
            // with no space between them; the / in the pattern is replaced by the current
            // culture's date separator, and ffff adds ten-thousandths of a second.
            file.WriteLine(System.DateTime.Now.ToString("[yyyy/MM/dd HH:mm:ss.ffff]") + message);
        }
    }
}
