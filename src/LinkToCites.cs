using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using TelbenoLogger = Telbeno.Lmo.Logger;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// This class is used to build, read value from LinkToCites section from the Configuration xml.
    /// </summary>
    public class LinkToCites
    {
        #region variables        

        /// <summary>
        ///   LinkToCites value
        /// </summary>
        private string m_Value = string.Empty;

        #endregion

        #region Member Properties

        /// <summary>
        /// Gets LinkToCites Value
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
        /// Initializes a new instance of the LinkToCites class
        /// </summary>
        /// <param name="defaultParentalSignal">XElement input object</param>
        public LinkToCites(XElement defaultParentalSignal)
        {
            // The constructor never throws: failures are logged and Value stays an empty string.
            try
            {
                ReadLinkToCiteValue(defaultParentalSignal);
            }
            catch (Exception ex)
            {
                TelbenoLogger.AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method is used to get value from Configuration.xml file
        /// </summary>
        /// <param name="defaultParentalSignal">XElement child</param>        
        private void ReadLinkToCiteValue(XElement defaultParentalSignal)
        {
            try
            {
                if (defaultParentalSignal != null)
                {
                    // The child name is matched case-sensitively. When the child element is
                    // missing, Element returns null and the Attribute call throws; the exception
                    // is logged and Value stays empty.
                    var xAttribute = defaultParentalSignal.Element("includesignalparentheticalsinLTC").Attribute("value");
                    string temp = string.Empty;
                    // A child without a "value" attribute sets Value to an empty string.
                    if (xAttribute != null)
                    {
                        temp = xAttribute.Value;
                    }

                    this.SetLinkToCitesValue(temp);
                }
            }
            catch (Exception ex)
            {
                TelbenoLogger.AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method is used to set the value to LinkToCites
        /// </summary>
        /// <param name="value">String input parameter</param>        
        private void SetLinkToCitesValue(string value)
        {
            try
            {
                // Value is only set here, during construction.
                m_Value = value;
            }
            catch (Exception ex)
            {
                TelbenoLogger.AddInTrace.WriteException(ex);
            }
        }
    }
}
