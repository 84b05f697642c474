using System;
using System.Xml.Linq;
using TelbenoLogger = Telbeno.Lmo.Logger;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// This class is used to read Get Cited value from the configuration xml file.
    /// </summary>
    public class GetCitedDocs
    {
        #region variables        

        /// <summary>
        ///   GetCitedDocs value
        /// </summary>
        private string m_Value = string.Empty;

        #endregion

        #region Member Properties

        /// <summary>
        /// Gets GetCitedDocs Value
        /// </summary>        
        public string Value
        {
            get
            {
                return m_Value;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the GetCitedDocs class
        /// </summary>
        /// <param name="defaultFormatElement">Get cited element</param>
        public GetCitedDocs(XElement defaultFormatElement)
        {            
            // The constructor never throws: failures are logged and Value stays an empty string.
            try
            {                
                ReadGetCitedValue(defaultFormatElement);
            }
            catch (Exception ex)
            {
                TelbenoLogger.AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method is used to get value from Configuration.xml file
        /// </summary>
        /// <param name="defaultFormatElement">Get cited element</param>
        private void ReadGetCitedValue(XElement defaultFormatElement)
        {
            try
            {
                // A null element leaves Value empty. An element without a "value" attribute sets
                // it to an empty string, never null.
                if (defaultFormatElement != null)
                {
                    var xAttribute = defaultFormatElement.Attribute("value");
                    string temp = string.Empty;
                    if (xAttribute != null)
                    {
                        temp = xAttribute.Value;                        
                    }

                    SetGetCitedValue(temp);
                }
            }
            catch (Exception ex)
            {
                TelbenoLogger.AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method is used to set the value to GetCitedDocs
        /// </summary>
        /// <param name="value">String input parameter</param>        
        private void SetGetCitedValue(string value)
        {
            try
            {
                // Value is only set here, during construction; the property has no setter.
                m_Value = value;
            }
            catch (Exception ex)
            {
                TelbenoLogger.AddInTrace.WriteException(ex);
            }
        }
    }
}
