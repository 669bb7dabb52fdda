/*
 * Six-field record kept entirely as strings, so dates and prices are neither parsed nor validated
 * here.
 */
using System;
using FENTEVEX.Data;
using Xamarin.Forms;

namespace FENTEVEX.Models
{
    class Journey
    {
        public string ID {get; set;}
        public string Date {get; set;}
        public string From {get; set;}
        public string To {get; set;}
        public string Price {get; set;}
        public string Type { get; set; }
    }
}
