/*
 * Exercises the framework's small helpers: nullable and dictionary extensions, string cutting and
 * parsing, CSV and key checks, password masking in command lines, time-of-day conversion and the
 * execution message list. Each assertion pins one input to its output, including the null, empty
 * and missing cases.
 */
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Xunit;

namespace CalreVik.Tests.Framework
{
    public class ExtensionsTests
    {
        [Fact]
        public void GetValueOrThrow_returns_the_value_or_throws_the_message_or_exception_given()
        {
            long? id = 5;
            long? missing = null;

            Assert.Equal(5, id.GetValueOrThrow("no id"));
            var ex = Assert.Throws<TechnicalException>(() => missing.GetValueOrThrow("no id"));
            Assert.Contains("no id", ex.Message);
            Assert.Throws<InvalidOperationException>(() => missing.GetValueOrThrow(new InvalidOperationException("given")));
            // A null argument still ends in a TechnicalException.
            Assert.Throws<TechnicalException>(() => missing.GetValueOrThrow(null));
        }

        [Fact]
        public void GetValueAndDelete_consumes_the_key_and_refuses_a_missing_mandatory_one()
        {
            var parameters = new Dictionary<string, string> { ["Login"] = "user", ["Other"] = "x" };

            Assert.Equal("user", parameters.GetValueAndDelete("Login"));
            Assert.False(parameters.ContainsKey("Login"));
            // Once consumed, the key is gone, so a second mandatory read throws while the
            // non-mandatory read returns null; only "Other" is left afterwards.
            Assert.Throws<TechnicalException>(() => parameters.GetValueAndDelete("Login"));
            Assert.Null(parameters.GetValueAndDelete("Login", false));
            Assert.Single(parameters);
        }

        [Fact]
        public void SafeCutAndEllipsis_cuts_only_long_texts()
        {
            Assert.Null(((string)null).SafeCutAndEllipsis(5));
            Assert.Equal("short", "short".SafeCutAndEllipsis(5));
            // The ellipsis is added after the cut: "abcdefgh" with 5 keeps "abcde" and becomes
            // "abcde...". With the flag set, the ellipsis counts inside the limit, so 2 letters
            // plus "..." make 5 characters.
            Assert.Equal("abcde...", "abcdefgh".SafeCutAndEllipsis(5));
            Assert.Equal("ab...", "abcdefgh".SafeCutAndEllipsis(5, true));
        }

        [Fact]
        public void SafeParseAs_gives_null_for_text_that_does_not_parse()
        {
            // The result is nullable. Text that parses gives the value, and enum names match
            // regardless of case, as "monday" shows. Unparsable or empty text gives null instead
            // of throwing.
            Assert.Equal(12, "12".SafeParseAs<int>(true));
            Assert.True("True".SafeParseAs<bool>(true));
            Assert.Equal(DayOfWeek.Monday, "monday".SafeParseAs<DayOfWeek>(true));
            Assert.Null("abc".SafeParseAs<int>(true));
            Assert.Null("".SafeParseAs<bool>(true));
        }

        [Fact]
        public void IsEmptyCsvLine_ignores_separators_and_quotes()
        {
            // A line made only of spaces, semicolons and empty quotes counts as empty, as does
            // null; any other character makes it non-empty.
            Assert.True(StringTools.IsEmptyCsvLine(" ;\"\";; "));
            Assert.True(StringTools.IsEmptyCsvLine(null));
            Assert.False(StringTools.IsEmptyCsvLine(";a;"));
        }

        [Fact]
        public void IsValid_accepts_keys_with_the_allowed_characters_only()
        {
            Assert.True(StringTools.IsValid("App_Technical_ExecuteSeeding", true, false, false, false, false));
            Assert.False(StringTools.IsValid("Is equal to", true, false, false, false, false));
            // Setting the third flag lets the spaced text through; an empty text fails even then.
            Assert.True(StringTools.IsValid("Is equal to", true, false, true, false, false));
            Assert.False(StringTools.IsValid("", true, false, true, false, false));
        }

        [Fact]
        public void CollapsePasswordInCommandArgument_hides_password_values_only()
        {
            var args = "--Login=\"me\" --Password=\"p@ss word\" -psw \"x\" -srv \"host\"";
            var collapsed = StringTools.CollapsePasswordInCommandArgument(args);

            // Both the "--Password=" form and the short "-psw" form are masked, while the login
            // and server values stay readable.
            Assert.DoesNotContain("p@ss", collapsed);
            Assert.DoesNotContain("\"x\"", collapsed);
            Assert.Contains("--Login=\"me\"", collapsed);
            Assert.Contains("-srv \"host\"", collapsed);
        }

        [Fact]
        public void ConvertToTimeZoneUser_gives_a_time_of_day()
        {
            // With a null time zone, the time of day comes back unchanged.
            Assert.Equal(new TimeSpan(14, 30, 0), TimeSpanTools.ConvertToTimeZoneUser(new TimeSpan(14, 30, 0), null));
        }

        [Fact]
        public void MessageList_reports_errors_and_warnings_of_any_level_name()
        {
            var messages = new MessageList();
            IMessage emitted = null;
            messages.MessageEmitted += (_, e) => emitted = e.Message;
            messages.Add(new ExecutionMessage(MessageLevelEnum.Information, "info"));

            Assert.False(messages.ContainsErrors() || messages.ContainsWarnings());
            // The uppercase WARNING level counts as a warning like the other level names.
            // MessageEmitted hands each added message to its subscribers, so emitted holds the
            // latest one.
            messages.Add(new ExecutionMessage(MessageLevelEnum.WARNING, "warn"));
            Assert.True(messages.ContainsWarnings());
            Assert.Equal("warn", emitted.Message);
            Assert.True(emitted.IsWarningOrError);
            messages.Add(new ExecutionMessage(MessageLevelEnum.Fatal, "fatal"));
            Assert.True(messages.ContainsErrors());
            Assert.Equal(3, messages.Count());
            Assert.Contains("fatal", new MessageListStringAdapter(messages).Adapt());
        }
    }
}
