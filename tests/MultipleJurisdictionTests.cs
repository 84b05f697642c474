/*
 * Checks how MultipleJurisdiction turns a <jurisdictions> XML element into its AllJurisdiction,
 * Federal, States and TribalCourt properties. Read wraps the entries of each test in the root
 * element so they can be written inline. The cases show that a selected parent stands for the
 * whole group and leaves its Jurisdictions null, while an unselected parent lists its children
 * instead.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Telbeno.Lmo.Helper.Tests
{
    public class MultipleJurisdictionTests
    {
        private static MultipleJurisdiction Read(string jurisdictions)
        {
            // Every apostrophe becomes a double quote, so the inline XML can use single-quoted
            // attributes, but no attribute value in a test may contain an apostrophe.
            return new MultipleJurisdiction(XElement.Parse("<jurisdictions>" + jurisdictions.Replace('\'', '"') + "</jurisdictions>"));
        }

        [Fact]
        public void AllLeavesFederalAndStatesUnset()
        {
            // When an entry with id 1 is present, the test expects Federal and States to stay
            // null, even though the Federal entry is marked selected.
            var choice = Read("<jurisdiction id='1' title='All Jurisdictions' HeaderName='All' /><jurisdiction id='2' title='Federal' HeaderName='Federal' selected='true' />");

            Assert.Equal("1", choice.AllJurisdiction.Id);
            Assert.Null(choice.Federal);
            Assert.Null(choice.States);
        }

        [Fact]
        public void WholeFederalMarkedTribalAddsTheTribalCourts()
        {
            // Puts the shared user folder in its signed-out state before the entries are read.
            UserFolder.SignOut();

            var tribal = Read("<jurisdiction id='2' title='Federal' HeaderName='Federal' selected='true' tribal='true' />");
            // Uses "True" with a capital T and no tribal attribute: Federal still has null
            // Jurisdictions, but no TribalCourt is created.
            var plain = Read("<jurisdiction id='2' title='Federal' HeaderName='Federal' selected='True' />");

            Assert.Null(tribal.Federal.Jurisdictions);
            Assert.Equal("Tribal", tribal.TribalCourt.Title);
            Assert.Null(plain.Federal.Jurisdictions);
            Assert.Null(plain.TribalCourt);
        }

        [Fact]
        public void FederalByChildrenKeepsTwoLevels()
        {
            // The children are listed in document order (id 22 before 21), not sorted by id, and
            // the grandchild under "Courts of Appeals" is kept as a second level.
            var choice = Read("<jurisdiction id='2' title='Federal' HeaderName='Federal'><jurisdiction id='22' code='APP' title='Courts of Appeals'><jurisdiction id='221' title='First Circuit' /></jurisdiction><jurisdiction id='21' title='Supreme Court' /></jurisdiction>");

            Assert.Equal(new[] { "Courts of Appeals", "Supreme Court" }, choice.Federal.Jurisdictions.Select(child => child.Title));
            Assert.Equal("APP", choice.Federal.Jurisdictions[0].Code);
            Assert.Equal("First Circuit", choice.Federal.Jurisdictions[0].Jurisdictions.Single().Title);
            // A leaf gets null Jurisdictions, not an empty list.
            Assert.Null(choice.Federal.Jurisdictions[1].Jurisdictions);
            Assert.Null(choice.States);
        }

        [Fact]
        public void StatesWholeOrByChildren()
        {
            // The selected States entry keeps Jurisdictions null even though it has a child, while
            // the unselected one lists its children by id in document order.
            var whole = Read("<jurisdiction id='3' title='All States' HeaderName='All States' selected='true'><jurisdiction id='31' title='California' /></jurisdiction>");
            var some = Read("<jurisdiction id='3' title='All States' HeaderName='All States'><jurisdiction id='31' title='California' /><jurisdiction id='33' title='Texas' /></jurisdiction>");

            Assert.Null(whole.States.Jurisdictions);
            Assert.Equal(new[] { "31", "33" }, some.States.Jurisdictions.Select(child => child.Id));
            Assert.Null(some.Federal);
        }

        [Fact]
        public void NoEntryWithAnIdLeavesEverythingUnset()
        {
            // Without an id attribute the entry is not read at all, even though its title is
            // Federal.
            var choice = Read("<jurisdiction title='Federal' HeaderName='Federal' />");

            Assert.Null(choice.AllJurisdiction);
            Assert.Null(choice.Federal);
            Assert.Null(choice.States);
        }
    }
}
