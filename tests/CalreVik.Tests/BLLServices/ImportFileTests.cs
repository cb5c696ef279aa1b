/*
 * Checks the metadata file tester. A file passes only when its bytes start with the UTF-8 byte
 * order mark and its name ends in ".csv" in any letter case. Each refused file adds one message to
 * the MessageList that SetMessageContainer attached.
 */
using System.IO;
using System.Linq;
using System.Text;
using Autofac;
using CalreVik.BLL.Services.Meta.Import;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Tests.Database;
using Xunit;

namespace CalreVik.Tests.BLLServices
{
    [Collection("BackEnd")]
    public class ImportFileTests
    {
        private readonly BackEndFixture _backEnd;

        public ImportFileTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void Only_a_csv_file_with_a_byte_order_mark_is_accepted_and_each_refusal_leaves_one_error()
        {
            var tester = _backEnd.Container.Resolve<IMetadataFileTester>();
            var messages = new MessageList();
            tester.SetMessageContainer(messages);
            var text = Encoding.UTF8.GetBytes("Name;Description\nOrders;Sales orders\n");
            // Builds a new stream for every call, so each VerifyFile starts reading at position
            // zero. When withBom is true, the UTF-8 preamble is put before the same text.
            Stream Csv(bool withBom) => new MemoryStream(withBom ? Encoding.UTF8.GetPreamble().Concat(text).ToArray() : text);

            Assert.True(tester.VerifyFile(Csv(withBom: true), "tables.CSV"));
            Assert.Equal(0, messages.Count());

            Assert.False(tester.VerifyFile(Csv(withBom: false), "tables.csv"));
            Assert.False(tester.VerifyFile(Csv(withBom: true), "tables.txt"));
            // The list is shared across all three calls. The accepted file left zero messages, so
            // each refusal added exactly one.
            Assert.Equal(2, messages.Count());
        }
    }
}
