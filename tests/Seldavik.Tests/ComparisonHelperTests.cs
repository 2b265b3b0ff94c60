using System;
using Newtonsoft.Json;
using Seldavik.Evidas.Utils;
using Xunit;

public class ComparisonHelperTests
{
    public class Item
    {
        public string Name { get; set; }
        public int Count;
        [NonSerialized] public int Scratch;
        [JsonIgnore] public int Ignored { get; set; }
        private int _hidden;
        public void Hide(int v) { _hidden = v; }
    }

    public class SpecialItem : Item { }

    public class Holder { public Item Item; }

    [Fact]
    public void HasChanges_ComparesPublicMembers()
    {
        Assert.False(ComparisonHelper.HasChangesOnPublicMembers(new Item { Name = "a", Count = 1 }, new Item { Name = "a", Count = 1 }));
        Assert.True(ComparisonHelper.HasChangesOnPublicMembers(new Item { Name = "a", Count = 1 }, new Item { Name = "a", Count = 2 }));
    }

    [Fact]
    public void HasChanges_IgnoresMembersTheSerializerSkips()
    {
        var a = new Item { Name = "a" };
        var b = new Item { Name = "a", Scratch = 5, Ignored = 6 };
        b.Hide(7);
        Assert.False(ComparisonHelper.HasChangesOnPublicMembers(a, b));
        Assert.False(ComparisonHelper.HasChangesOnPublicMembers<Item>(null, null));
    }

    [Fact]
    public void HasChanges_SeesADerivedTypeInAMember()
    {
        Assert.True(ComparisonHelper.HasChangesOnPublicMembers(new Holder { Item = new Item() }, new Holder { Item = new SpecialItem() }));
    }
}
