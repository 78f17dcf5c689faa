/*
 * Holds a font description (a name, a size kept as text, and bold, italic and underline flags)
 * that can be filled from a form's font, copied from another instance, or read from an XML
 * element. ReadXmlNodeList reads child elements first and attributes second, so an attribute wins
 * over a child with the same name. A value that fails to parse leaves the previous value in place.
 * FontStyle combines the three flags into one System.Drawing.FontStyle value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace KnowledgeFileManager
{
    public class FontSetting
    {
        /// <summary>
        /// 字體名稱
        /// </summary>
        public string FontName { get; set; }
        /// <summary>
        /// 字體大小
        /// </summary>
        public string FontSize { get; set; }
        /// <summary>
        /// 字體粗體設定
        /// </summary>
        public bool FontBold { get; set; }
        /// <summary>
        /// 字體斜體設定
        /// </summary>
        public bool FontItalic { get; set; }
        /// <summary>
        /// 字體底線設定
        /// </summary>
        public bool FontUnderline { get; set; }
        /// <summary>
        /// 字體格式
        /// </summary>
        public FontStyle FontStyle
        {
            // Starts from Regular, which has no flag bits, and ORs in each enabled flag; for
            // example, bold and underline set gives Bold | Underline.
            get
            {
                var oFontStyle = FontStyle.Regular;
                if (FontBold)
                {
                    oFontStyle = oFontStyle | System.Drawing.FontStyle.Bold;
                }
                if (FontItalic)
                {
                    oFontStyle = oFontStyle | System.Drawing.FontStyle.Italic;
                }
                if (FontUnderline)
                {
                    oFontStyle = oFontStyle | System.Drawing.FontStyle.Underline;
                }

                return oFontStyle;
            }
        }

        /// <summary>
        /// Uses empty strings rather than null, so callers can read FontName and FontSize without a
        /// null check.
        /// </summary>
        public FontSetting()
        {
            this.FontName = string.Empty;
            this.FontSize = string.Empty;
            this.FontBold = false;
            this.FontItalic = false;
            this.FontUnderline = false;
        }
        /// <summary>
        /// When frm is null nothing is assigned, so FontName and FontSize stay null, unlike the
        /// parameterless constructor.
        /// </summary>
        public FontSetting(Form frm)
        {
            if (frm != null)
            {
                this.FontName = frm.Font.Name;
                // The size is stored as text formatted with the current culture; 9.75 becomes
                // "9.75" where the decimal separator is a dot.
                this.FontSize = frm.Font.Size.ToString().Trim();
                this.FontBold = frm.Font.Bold;
                this.FontItalic = frm.Font.Italic;
                this.FontUnderline = frm.Font.Underline;
            }
        }
        public FontSetting(FontSetting defaultSet)
        {
            // defaultSet must not be null, because SetFontSetting reads its members directly.
            this.SetFontSetting(defaultSet);
        }

        /// <summary>
        /// 設定Font物件
        /// </summary>
        /// <param name="defaultSet"></param>
        public void SetFontSetting(FontSetting defaultSet)
        {
            // The fields are copied one by one, so later changes to defaultSet do not affect this
            // instance.
            FontName = defaultSet.FontName;
            FontSize = defaultSet.FontSize;
            FontBold = defaultSet.FontBold;
            FontItalic = defaultSet.FontItalic;
            FontUnderline = defaultSet.FontUnderline;
        }

        /// <summary>
        /// Child element names are matched case-sensitively against lowercase names, and unknown
        /// children are ignored. fontNode must not be null.
        /// </summary>
        public void ReadXmlNodeList(XmlNode fontNode)
        {
            foreach(XmlNode node in fontNode.ChildNodes)
            {
                switch(node.Name)
                {
                    case "name":
                        this.FontName = node.InnerText;
                        break;
                    case "size":
                        string size = node.InnerText;
                        float fsize;
                        {
                            // The float parse only validates the size; the original text is
                            // stored, so "12.5" is kept as written and "abc" leaves FontSize
                            // unchanged.
                            if (float.TryParse(size, out fsize))
                            { this.FontSize = size; }
                        }
                        break;
                    case "bold":
                        string bold = node.InnerText;
                        bool fbold;
                        // bool.TryParse accepts only "true" or "false", ignoring case and
                        // surrounding whitespace; "1" fails and keeps the current flag.
                        if (bool.TryParse(bold, out fbold))
                        { this.FontBold = fbold; }
                        break;
                    case "italic":
                        string italic = node.InnerText;
                        bool fitalic;
                        if (bool.TryParse(italic, out fitalic))
                        { this.FontItalic = fitalic; }
                        break;
                    case "underline":
                        string underline = node.InnerText;
                        bool funderline;
                        if (bool.TryParse(underline, out funderline))
                        { this.FontUnderline = funderline; }
                        break;
                    default:
                        break;

                }
            }

            //把屬性中的值提出來
            if (fontNode.Attributes["name"] != null)
            { this.FontName = fontNode.Attributes["name"].Value; }
            // Attributes are applied after the children, so each one overrides any value read from
            // a child element. Attributes is null for nodes that are not elements, so fontNode
            // must be an element.
            if (fontNode.Attributes["size"] != null)
            {
                string size = fontNode.Attributes["size"].Value;
                float fsize;
                // As with the child element, a size attribute that cannot be parsed is skipped
                // rather than stored.
                if (float.TryParse(size, out fsize))
                { this.FontSize = size; }
            }
            if (fontNode.Attributes["bold"] != null)
            {
                string bold = fontNode.Attributes["bold"].Value;
                bool fbold;
                if (bool.TryParse(bold, out fbold))
                { this.FontBold = fbold; }
            }
            if (fontNode.Attributes["italic"] != null)
            {
                string italic = fontNode.Attributes["italic"].Value;
                bool fitalic;
                if (bool.TryParse(italic, out fitalic))
                { this.FontItalic = fitalic; }
            }
            if (fontNode.Attributes["underline"] != null)
            {
                string underline = fontNode.Attributes["underline"].Value;
                bool funderline;
                if (bool.TryParse(underline, out funderline))
                { this.FontUnderline = funderline; }
            }
        }
    }
}
