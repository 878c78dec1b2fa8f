/*
 * Serializable record of five strings, an ID plus functional, product name, model and version
 * values, each passed straight through to a private field.
 */
using System;

namespace TempCentre.Model
{
    [Serializable]
    public class FunctionalVersion
    {
        private string _functionalversionid;        
        private string _functional;        
        private string _productname;        
        private string _model;        
        /// <summary>
        /// Version is free text and nothing here parses it, so "1.10" and "1.9" are only strings to
        /// this class; any version ordering is left to the reader.
        /// </summary>
        private string _version;        
        /// <summary>
        /// FunctionalVersionID
        /// </summary>		
        public string FunctionalVersionID
        {
            get{ return _functionalversionid; }
            set{ _functionalversionid = value; }
        }        
        /// <summary>
        /// Functional
        /// </summary>		
        public string Functional
        {
            get{ return _functional; }
            set{ _functional = value; }
        }        
        /// <summary>
        /// ProductName
        /// </summary>		
        public string ProductName
        {
            get{ return _productname; }
            set{ _productname = value; }
        }        
        /// <summary>
        /// Model
        /// </summary>		
        public string Model
        {
            get{ return _model; }
            set{ _model = value; }
        }        
        /// <summary>
        /// Version
        /// </summary>		
        public string Version
        {
            get{ return _version; }
            set{ _version = value; }
        }        
    }
}
