/*
 * News carries full details and renders them as a styled right-to-left HTML page for a WebView,
 * while NewsBreif is a lighter form with an id and no details. Both shorten long newsdate values
 * to their first 10 characters. News prefixes pic with a fixed image base address to get a
 * loadable picture.
 */
using System;
using FENTEVEX.Data;
using Xamarin.Forms;

namespace FENTEVEX.Models
{
    class News
    {
        public string title { get; set; }
        public string brief { get; set; }
        public string details { get; set; }
        public string newsdate { get; set; }
        /// <summary>
        /// Values longer than 15 characters keep only their first 10, so a 19-character value loses
        /// its last 9; shorter ones are returned whole. This differs from Ad, which trims 11
        /// characters from the end. newsdate must be non-null.
        /// </summary>
        public string SimpleDate { get {
                if (newsdate.Length > 15)
                {
                    return newsdate.Substring(0, 10);
                }
                else
                {
                    return newsdate;
                }
            } }
        public string pic { get; set; }
        /// <summary>
        /// pic is appended as is, so an empty pic gives just the base folder address.
        /// </summary>
        public string FullPic {
            get {
                return "http://portal.example/web/images/" + pic;
            }
        }
        /// <summary>
        /// Builds a new document on every read, in this order: inline CSS, the centered title, the
        /// picture at FullPic capped at 390px wide, details, then SimpleDate. title and details are
        /// inserted as raw markup without encoding, and details must be non-null.
        /// </summary>
        public HtmlWebViewSource HtmlDetails
        {
            get
            {
                var htmlSource = new HtmlWebViewSource();
                
                // Every "<img" in details gets an inline style that makes it fill the width with
                // proportional height. The replacement is case-sensitive, so "<IMG" tags keep
                // their own sizing.
                htmlSource.Html = "<html dir=rtl class=\"chrome chrome76 responsive default - responsive responsive - phone\">" +
                    @"<style type=""text/css"">@font-face {
                        font-family: 'helvetica';
                font-weight: normal;
                font-style: normal;
            }
            body { font-family: ""helvetica"", serif }

.button
            {

            display: inline-block;
                font-size: 16px;
                font-family: 'helvetica';
            color: #fff;
text-decoration: none!important;
            padding: 0 10px;
                line-height: inherit;
            overflow: hidden;
            position: relative;
                border-radius: 2px;
                margin-top: 13px;
                margin-bottom: 10px;
            }
#content{
            font-family: 'helvetica', sans-serif;
            text-align:justify;
            padding:10px;
            font-size:13px;
        }
#incfont{
        background-color: #0b2854;
    background-image: -webkit-linear-gradient(top, #0b2854, #0b2854);
    background-image: -moz-linear-gradient(top,#0b2854,#0b2854);
	color:#FFF;
	}
#decfont{
    background-color: #0b2854;
    background-image: -webkit-linear-gradient(top, #0b2854, #0b2854);
    background-image: -moz-linear-gradient(top,#0b2854,#0b2854);
	color:#FFF;
	}
#resfont{
background-color: #0b2854;
    background-image: -webkit-linear-gradient(top, #0b2854, #0b2854);
    background-image: -moz-linear-gradient(top,#0b2854,#0b2854);
	color:#FFF;
	}
	#fontlinks{
	margin:0;
	text-align:left;
	}
	.buttonfont{
	color:dimgrey;
	}
</style>
</head>
<body><div style = ""padding:0 0 0 30px;"" >  <div class=""ptitle"">    <div style = ""text-align:center"" >"+title+"</div> </div> <div id=\"content\">"+
    @"<img align = ""middle"" style = ""padding: 10px; width: 100%; max-width: 390px; height: auto;"" src = """+FullPic+
    "\" width = \"390\" height = \"205\" ></a><p dir = \"RTL\" > &nbsp;</p>"+
                    @"<html dir = rtl> <style> body {background: linear-gradient(#e6ecff 20%, #ccd9ff 50%, #e6ecff 100%);}</style>"
                    +details.Replace("<img", "<img style=\"padding: 10px; width: 100%; height: auto; \"")+
                @"</div>   </div> <div class=""ndate"">"+SimpleDate+@"</div>   "+
                @"</body> </html>";

                return htmlSource;
            }
        }
    }

    /// <summary>
    /// Carries an id but no details; its SimpleDate follows the same 15/10-character rule as News.
    /// </summary>
    class NewsBreif
    {
        public string id { get; set; }
        public string title { get; set; }
        public string brief { get; set; }
        public string newsdate { get; set; }
        public string SimpleDate
        {
            get
            {
                if (newsdate.Length > 15)
                {
                    return newsdate.Substring(0, 10);
                }
                else
                {
                    return newsdate;
                }
            }
        }
        public string pic { get; set; }
    }
}
