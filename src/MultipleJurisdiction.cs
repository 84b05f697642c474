/*
 * Turns a jurisdiction list element into Jurisdiction objects grouped as all, federal, states and
 * a tribal court entry. The constructor passes the element to ReadMultipleJurisdictionValue, which
 * fills the four properties, using ToJurisdiction to copy the attributes of each element. A header
 * named All fills only AllJurisdiction; otherwise the Federal and All States headers are read.
 * Each of those becomes either a whole selection with no child list or an explicit child list.
 * Exceptions are logged and leave whichever properties were set before the failure.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using Telbeno.Lmo.Common;
using Telbeno.Lmo.Logger;

namespace Telbeno.Lmo.Helper
{
    public class MultipleJurisdiction
    {
        public Jurisdiction AllJurisdiction { get; set; }
        public Jurisdiction Federal { get; set; }
        public Jurisdiction States { get; set; }
        public Jurisdiction TribalCourt { get; set; }

        public MultipleJurisdiction(XElement defaultJurisdictionList)
        {
            try
            {
                ReadMultipleJurisdictionValue(defaultJurisdictionList);
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Get Multiple Jurisdiction Values from config file and user preferences.
        /// </summary>
        private void ReadMultipleJurisdictionValue(XElement defaultJurisdictionList)
        {
            try
            {
                // A null list, or one with no jurisdiction element carrying an id, leaves every
                // property null.
                if(defaultJurisdictionList!=null)
                {
                    TribalCourt = null;
                    // Only direct jurisdiction children that carry an id attribute count here;
                    // nested elements are read later through their parent.
                    var jurisdictionsCollection = defaultJurisdictionList.Elements("jurisdiction").Where(x => x.Attribute("id") != null);

                    if (jurisdictionsCollection.Count().Equals(0))
                        return;

                    //Read All
                    var jurisdictionAll = jurisdictionsCollection.Where(a => a.Attribute("HeaderName") != null && a.Attribute("HeaderName").Value == "All");
                    if (jurisdictionAll.Count() > 0)
                    {
                        // If two All headers exist, Single throws. The catch below logs the
                        // exception and the properties stay as they were.
                        AllJurisdiction = ToJurisdiction(jurisdictionAll.Single());
                        Federal = null;
                        States = null;
                    }
                    else
                    {
                        //Read Federal
                        var jurisdictionFederal = jurisdictionsCollection.Where(a => a.Attribute("HeaderName") != null && a.Attribute("HeaderName").Value == "Federal");
                        if (jurisdictionFederal.Count() > 0)
                        {
                            Federal = ToJurisdiction(jurisdictionFederal.Single());
                            var mainFederalNode = jurisdictionFederal.Single();
                            // A selected Federal header means the whole group applies, so its
                            // child list is set to null rather than filled.
                            if (mainFederalNode.Attribute("selected") != null && mainFederalNode.Attribute("selected").Value.ToBool())
                            {
                                Federal.Jurisdictions = null;
                                if (mainFederalNode.Attribute("tribal") != null && mainFederalNode.Attribute("tribal").Value.ToBool())
                                {

                                    // When tribal is also set, the Tribal entry comes from the
                                    // configuration document, searched at any depth for the title
                                    // Tribal. If there is none, First throws; the catch logs it,
                                    // and TribalCourt stays null.
                                    var jurisdiction = Preferences.Current.ConfigDocument.Element("configuration")
                                        .Descendants("jurisdiction").Where(a => a.Attribute("title") != null && a.Attribute("title").Value.Equals("Tribal")).First();
                                    TribalCourt = ToJurisdiction(jurisdiction);
                                }
                            }
                            else
                            {
                                // Federal children are read two levels deep. A child with any
                                // child elements gets a sub-list, which is empty if none of them
                                // is named jurisdiction.
                                var childJurisdictions = new ObservableCollection<Jurisdiction>();
                                foreach (var child in mainFederalNode.Elements("jurisdiction"))
                                {
                                    var childJurisdiction = ToJurisdiction(child);
                                    if (child.HasElements)
                                    {
                                        var subChildJurisdictions = new ObservableCollection<Jurisdiction>();
                                        foreach (var subchild in child.Elements("jurisdiction"))
                                        {
                                            subChildJurisdictions.Add(ToJurisdiction(subchild));
                                        }
                                        childJurisdiction.Jurisdictions = subChildJurisdictions;
                                    }
                                    childJurisdictions.Add(childJurisdiction);
                                }
                                Federal.Jurisdictions = childJurisdictions;
                            }
                        }

                        //Read States
                        var jurisdictionStates = jurisdictionsCollection.Where(a => a.Attribute("HeaderName") != null && a.Attribute("HeaderName").Value == "All States");
                        if (jurisdictionStates.Count() > 0)
                        {
                            States = ToJurisdiction(jurisdictionStates.Single());
                            var mainStateNode = jurisdictionStates.Single();
                            // States follow the Federal rules but with one level of children and
                            // no tribal lookup.
                            if (mainStateNode.Attribute("selected") != null && mainStateNode.Attribute("selected").Value.ToBool())
                            {
                                States.Jurisdictions = null;
                            }
                            else
                            {
                                var childJurisdictions = new ObservableCollection<Jurisdiction>();
                                foreach (var child in mainStateNode.Elements("jurisdiction"))
                                {
                                    childJurisdictions.Add(ToJurisdiction(child));
                                }
                                States.Jurisdictions = childJurisdictions;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns null for a null element. A missing id, code or HeaderName becomes an empty
        /// string, but title is read without a check, so every element passed here must carry a
        /// title attribute.
        /// </summary>
        private static Jurisdiction ToJurisdiction(XElement element)
        {
            Jurisdiction jurisdiction = null;

            if (element != null)
                jurisdiction = new Jurisdiction
                {
                    Id = element.Attribute("id") == null ? string.Empty : element.Attribute("id").Value,
                    Code = element.Attribute("code") == null ? string.Empty : element.Attribute("code").Value,
                    HeaderName = element.Attribute("HeaderName") == null ? string.Empty : element.Attribute("HeaderName").Value,
                    Title = element.Attribute("title").Value
                };

            return jurisdiction;

        }

    }

}
