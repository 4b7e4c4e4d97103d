/*
 * Round-trips exchange Settings through toDictionary and the dictionary constructor, and checks
 * the hex form of the password.
 */
using System;
using QuasaNex.Domain.Items.HttpExchange;
using Xunit;

namespace QuasaNex.Core.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ExchangeSettings_RoundTripThroughDictionary()
        {
            var settings = new Settings { INN = "7700000001", Login = "user", Password = "пароль", LoadByCert = true, SubjectId = -5 };
            settings.setLastInboundDate(new DateTime(2021, 3, 5, 7, 4, 9, 900));

            var copy = new Settings(settings.toDictionary());

            Assert.Equal("7700000001", copy.INN);
            Assert.Equal("пароль", copy.Password);
            Assert.True(copy.LoadByCert);
            // A negative SubjectId comes back as 0, and the unset outbound date comes back as the
            // default.
            Assert.Equal(0, copy.SubjectId);
            // Kept to the second: the 900 milliseconds are dropped.
            Assert.Equal("2021-03-05T07:04:09", copy.LastInboundDateTime);
            Assert.Equal("2000-01-01T00:00:00", copy.LastOutboundDateTime);
            // PasswordCripted is the hex of the password's UTF-8 bytes (one Cyrillic letter gives
            // two bytes), and setting it restores the password.
            Assert.Equal("D0BF", new Settings { Password = "п" }.PasswordCripted);
            Assert.Equal("пароль", new Settings { PasswordCripted = settings.PasswordCripted }.Password);
        }
    }
}
