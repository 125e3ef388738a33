/*
 * A composite web control that reads and writes one tag. A label shows the value fetched by
 * Do_Update, a text box takes a new value, and the button writes that text to the tag when
 * clicked. The three children are created with the control, added with default texts by
 * CreateChildControls, and laid out by RenderControl as a one-column table, each stretched to the
 * control's width. Text maps to the button caption, not the label. With no driver set, the button
 * and Do_Update do nothing.
 */
using QUADANIX.ToolExtensions.TagCollection;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
//**
using System.Drawing;
using System.Data.OleDb;
using System.Xml.Serialization;
using MySql.Data.MySqlClient;

namespace QUADANIX.iWebTools
{
    //**********************************************************************************
    [ToolboxData("<{0}:iInput runat=server></{0}:iInput>")]
    public class iInput : CompositeControl, IWebTool, IDisposable
    {
        //*******************************MY PROPERTIES**************************************
        [Browsable(false)]
        public IDriverWeb Driver { get; set; }

        /// <summary>
        /// The child controls are public fields built with the control, so code can reach them
        /// before CreateChildControls adds them to Controls.
        /// </summary>
        public TextBox TextBox = new TextBox();
        public Button Button = new Button();
        public Label Label = new Label();

        [Bindable(true)]
        [Localizable(true)]        
        [Category("QUADANIX Settings")]
        public string Text
        {
            // EnsureChildControls runs first, so any default caption written during child creation
            // is applied before this read or write and cannot overwrite a value set here.
            get
            {
                this.EnsureChildControls();
                return (this.Button.Text);
            }
            set
            {
                this.EnsureChildControls();
                Button.Text = value;
            }
        }

        public override Unit Width
        {
            // An unset width is replaced by 125 pixels and stored, so later reads and the child
            // sizing in RenderControl both see 125px.
            get { if (base.Width == Unit.Empty) base.Width = 125;  return base.Width; }
            set { base.Width = value; }
        }

        [Bindable(true)]
        [DefaultValue("")]
        [Localizable(true)]
        [Category("QUADANIX Settings")]
        [Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string WebTagName
        {
            // A missing view-state entry reads as an empty string, and that string is still passed
            // to the driver.
            get
            {
                String s = (String)ViewState["WebTagName"];
                return ((s == null) ? string.Empty : s);
            }
            set
            {
                ViewState["WebTagName"] = value;
            }
        }
        //*******************************CONSTRUCT**********************************
        public iInput()
        {
            // Hooked in the constructor so the button's click reaches Button_Click on postback.
            Button.Click += new EventHandler(Button_Click);
        }
        //*******************************CONTROL CREATION**************************************
        protected override void CreateChildControls() // CHILD CONTROLS ALLOCATION
        {
            //**********************************
            if (Label.Text == String.Empty)
                Label.Text = "Current Value";
            Label.BackColor = Color.LightGray;
            Controls.Add(Label);
            //**********************************
            Controls.Add(TextBox);
            //**********************************
            if (Button.Text == String.Empty)
                Button.Text = this.ID;
            // By this point a blank caption has been replaced with the control's ID; for example,
            // ID "Pump1" with no Text gives a button reading "Pump1".
            Controls.Add(Button);
            //**********************************
            base.CreateChildControls();
        }
        //******************************RENDER CONTROLS OVERRIDE******************************
        //===========================================================================================
        public override void RenderControl(HtmlTextWriter writer)
        {
            
            // The children must exist before their widths are set and they are written out. This
            // override writes only the table, with no wrapper tag for the control itself.
            EnsureChildControls();
            Label.Width = this.Width;
            TextBox.Width = this.Width;
            Button.Width = this.Width;

            // One row per child, from top to bottom: label, text box, button.
            writer.RenderBeginTag(HtmlTextWriterTag.Table);                                        
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                Label.RenderControl(writer);
                writer.RenderEndTag();//Td
                writer.RenderEndTag();//Tr            

                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                TextBox.RenderControl(writer);
                writer.RenderEndTag();//Td
                writer.RenderEndTag();//Tr            

                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                                Button.RenderControl(writer);
                writer.RenderEndTag();//Td
                writer.RenderEndTag();//Tr            
            writer.RenderEndTag();//Table
        }
        //===========================================================================================
        private void Button_Click(object sender, EventArgs e)
        {
            if (Driver != null)
            {
                // Writes exactly what the user typed, which may be empty, to the tag named by
                // WebTagName.
                Driver.WriteTag(WebTagName, TextBox.Text);                
            }
        }
        //===========================================================================================
        public void Do_Update()
        {
            // Replaces the label text, including the "Current Value" default, with the tag's
            // current value.
            if (Driver != null)
                Label.Text = Driver.GetTagValue(WebTagName);
        }
    }
}
