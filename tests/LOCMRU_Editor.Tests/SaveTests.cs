/*
 * Calls the main window's save and load directly, skipping the toolbar. It checks the stored value
 * names after saves of eight, seven and no items over five old ones.
 */
using System.Linq;
using Xunit;

namespace LOCMRU_Editor.Tests
{
    public class SaveTests
    {
        [Fact]
        public void SavedListReloadsInOrderAndAShorterOrEmptySaveLeavesNoOldValues()
        {
            using (Harness h = Harness.Open("Old0", "Old1", "Old2", "Old3", "Old4"))
            {
                string[] saved = { "Office", "Home", "Gym", "Park", "Club", "Shop", "Pool", "Lab" };
                h.List.Items.Clear();
                h.List.Items.AddRange(saved);
                h.Main.SaveToRegistry();
                h.List.Items.Clear();
                h.Main.LoadLOCMRUItems();
                Assert.Equal(saved, h.Items);

                h.List.Items.RemoveAt(0);
                h.Main.SaveToRegistry();
                h.Main.LoadLOCMRUItems();
                Assert.Equal(saved.Skip(1), h.Items);
                // After seven items are saved, only MRU0 to MRU6 remain, so the save drops the
                // MRU7 left by the eight-item save.
                Assert.Equal(Enumerable.Range(0, 7).Select(i => "MRU" + i), Harness.Stored().Select(v => v.Split('=')[0]));

                h.List.Items.Clear();
                h.Main.SaveToRegistry();
                Assert.Empty(Harness.Stored());
            }
        }
    }
}
