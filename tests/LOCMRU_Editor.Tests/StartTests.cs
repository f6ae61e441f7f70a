/*
 * Checks the two dialogs the window can raise while it loads: the unregistered warning, and the
 * no-items message when the key is empty.
 */
using Xunit;

namespace LOCMRU_Editor.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartWarnsUnregisteredThenListsTheKeyInSavedOrder()
        {
            using (Harness h = Harness.Open("Office", "Home"))
            {
                Assert.Equal(new[] { "Office", "Home" }, h.Items);
                Assert.Single(h.Seen);
                Assert.StartsWith("Unregistered version", h.Seen[0]);
            }
        }

        [Fact]
        public void StartWithAnEmptyKeySaysThereAreNoItems()
        {
            Harness.Seed();
            // Two Oks are queued, for the warning and for the no-items message, and Seen records
            // both in that order.
            using (Harness h = new Harness().Answer(Harness.Ok, Harness.Ok).Start())
            {
                Assert.Empty(h.Items);
                Assert.Equal(2, h.Seen.Count);
                Assert.StartsWith("There are no items to retrieve.", h.Seen[1]);
            }
        }
    }
}
