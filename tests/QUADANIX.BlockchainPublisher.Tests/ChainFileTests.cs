/*
 * Checks ChainFile's hash chain. Each record's hash is SHA-256 over its data's compact JSON joined
 * with the previous record's hash, and the first record links to the Genesis value.
 * VerifyIntegrity, run on a chain that was saved and loaded again, holds only while every link
 * from Genesis to the head matches. The file also checks how LogEntry shortens a CID hash.
 */
using System;
using System.IO;
using System.Linq;
using QUADANIX.BlockchainPublisher;
using QUADANIX.BlockchainPublisher.Models;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    public class ChainFileTests
    {
        const string Genesis = "0x0000000000000000000000000000000000000000000000000000000000000000";

        [Fact]
        public void RecordHashIsSha256OfTheCompactDataABarAndThePreviousHash()
        {
            var data = new DataLogData { LogTime = new DateTime(2026, 1, 1, 10, 0, 0), TagName = "Plant.Temp", TagAlias = "Temperature", Value = 21.5, Status = "Good" };
            var chain = MainFormTests.Chain(new[] { data });
            // sha256('{"LogTime":"2026-01-01T10:00:00","TagName":"Plant.Temp","TagAlias":"Temperature","Value":21.5,"Status":"Good"}|0x00..00')
            Assert.Equal("0x6fa7232c283d830b83f9a502fba18e63ed3778bcf6421528c68aa20b8a6ede83", chain.ChainHeadHash);
            Assert.Equal(Genesis, chain.Records[0].PreviousHash);
        }

        [Theory]
        [InlineData("intact", true)]
        [InlineData("index and timestamp changed", true)]
        [InlineData("value changed", false)]
        [InlineData("record hash recomputed after a change", false)]
        [InlineData("record removed", false)]
        [InlineData("head not the last record", false)]
        [InlineData("empty with the genesis head", true)]
        [InlineData("empty with another head", false)]
        public void VerifyIntegrityFollowsTheHashChainFromGenesisToTheHead(string change, bool intact)
        {
            var chain = MainFormTests.Chain(Enumerable.Range(0, 4).Select(i => new AlarmLogData
            {
                AlarmTime = new DateTime(2026, 1, 1, 10, i, 0), TagName = "Plant.Level", TagAlias = "Level", Value = 90 + i, HighLevel = 85, LowLevel = 10, Status = "High"
            }));
            var second = chain.Records[1];
            // Index and timestamp aren't hashed, so changing them keeps the chain intact, while a
            // changed value no longer matches its hash. Recomputing that hash still breaks the
            // link, because the third record holds the old hash as its previous one. A removed
            // record, or a head that isn't the last hash, also breaks the chain, and an empty
            // chain passes only with the Genesis head.
            switch (change)
            {
                case "index and timestamp changed": second.Index = 7; second.Timestamp = "yesterday"; break;
                case "value changed": second.Data.Value = 1; break;
                case "record hash recomputed after a change":
                    second.Data.Value = 1;
                    // Hashed the way Chain hashes: the compact JSON of the data and the record's
                    // own previous hash.
                    second.CurrentHash = ChainFile<AlarmLogData>.ComputeRecordHash(Newtonsoft.Json.JsonConvert.SerializeObject(second.Data), second.PreviousHash);
                    break;
                case "record removed": chain.Records.RemoveAt(2); break;
                case "head not the last record": chain.ChainHeadHash = chain.Records[2].CurrentHash; break;
                case "empty with the genesis head": chain = new ChainFile<AlarmLogData>(); break;
                case "empty with another head": chain = new ChainFile<AlarmLogData> { ChainHeadHash = second.CurrentHash }; break;
            }

            // As the publisher reads it: from the file.
            string path = Path.Combine(NewFolder(), "chain.atchain");
            chain.SaveToFile(path);
            Assert.Equal(intact, ChainFile<AlarmLogData>.LoadFromFile(path).VerifyIntegrity());
        }

        /// <summary>
        /// A hash longer than twelve characters gives its first twelve and "..."; a hash of exactly
        /// twelve characters, or null, comes back unchanged.
        /// </summary>
        [Theory]
        [InlineData("0x0123456789abcdef0123456789abcdef0123456789abcdef0123456789abcdef", "0x0123456789...")]
        [InlineData("0x0123456789", "0x0123456789")]
        [InlineData(null, null)]
        public void ShortCidHashKeepsTwelveCharactersAndAnEllipsis(string cidHash, string expected)
        {
            Assert.Equal(expected, new BlockchainPublisher.BlockchainPublisher.LogEntry { CidHash = cidHash }.GetShortCid());
        }
    }
}
