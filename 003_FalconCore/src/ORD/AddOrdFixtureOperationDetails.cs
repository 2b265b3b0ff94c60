/*
 * Fixture sidebar model: adds a file chooser whose Choice attribute names FixtureFiles as its data
 * source; AddFixtureUserOperation fills that list and reads FixtureFile on commit.
 */
namespace Falcon.Core.ORD {
    using Core.Attributes;
    using Core.Interfaces;

    public class AddOrdFixtureOperationDetails : AddORDItemOperationDetails {
        public AddOrdFixtureOperationDetails(string instructions)
            : base(instructions) {
        }

        [Choice(Label = "Fixture File:", DataSource = "FixtureFiles")]
        public string FixtureFile { get; set; }
        public System.Collections.Generic.List<Falcon.Core.Entities.ValueDisplayPair> FixtureFiles { get; set; }
    }
}
