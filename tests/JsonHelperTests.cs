/*
 * Checks that JsonHelper.ToJson wraps an array under a data key and that GetArray reads the bare
 * array back.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class JsonHelperTests
    {
        [Fact]
        public void ToJsonWrapsTheArrayAndGetArrayReadsItBack()
        {
            UserDataWhenQuit[] bets = { new UserDataWhenQuit { Number = "3", Amount = 10 }, new UserDataWhenQuit { Number = "7", Amount = 50 } };
            string json = JsonHelper.ToJson(bets);
            Assert.Equal("{\"data\":[{\"Number\":\"3\",\"Amount\":10},{\"Number\":\"7\",\"Amount\":50}]}", json);
            // Index 8 skips the characters before the array, and length − 9 also drops the closing
            // brace, so GetArray gets only the bracketed array.
            UserDataWhenQuit[] read = JsonHelper.GetArray<UserDataWhenQuit>(json.Substring(8, json.Length - 9));
            Assert.Equal(new[] { "3", "7" }, read.Select(b => b.Number));
            Assert.Equal(new[] { 10, 50 }, read.Select(b => b.Amount));
        }
    }
}
