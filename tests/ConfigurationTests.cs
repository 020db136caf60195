/*
 * Checks the ULogger configuration types through their public properties and their string indexer,
 * which returns an error message for a named property or null when it is valid. Every object is
 * built on one shared parent Configuration. Validating tests attach a new ValidationError first,
 * and Validate collects its messages in that object's ErrorList. The range model tests compare
 * fixed lookup tables and show how the JSON version lists follow the firmware version and modem
 * string of a ConfigurationULogger parent.
 */
using System;
using System.Linq;
using Melvitia.Configuration.Types;
using Melvitia.Configuration.Types.Ranges.ULogger;
using Melvitia.Configuration.Types.ULogger;

public class ConfigurationTests
{
    /// <summary>
    /// Passed only to constructors and never changed here, so sharing it does not tie one test's
    /// result to another.
    /// </summary>
    private static readonly Configuration Parent = new Configuration();

    [Fact]
    public void DeviceScreenLinesKeepTheirOwnValues()
    {
        var screen = new DeviceScreen(Parent);
        screen.LineTop.ChannelID = 3;
        screen.LineBottom.Mode = (ScreenLineMode)2;

        // LineTop and LineBottom hold separate values: ChannelID 3 on the top line leaves the
        // bottom at 0, and the top Mode keeps InstantaneousValue while the bottom takes the raw
        // value 2.
        Assert.Equal(3, screen.LineTop.ChannelID);
        Assert.Equal(0, screen.LineBottom.ChannelID);
        Assert.Equal(ScreenLineMode.InstantaneousValue, screen.LineTop.Mode);
        Assert.Equal((ScreenLineMode)2, screen.LineBottom.Mode);
    }

    [Fact]
    public void KeepAliveSmsKeepsDayTimeAndHasItsParts()
    {
        var sms = new KeepAliveSMS(Parent);
        // DayTime starts at zero, and a value that is set comes back unchanged.
        Assert.Equal(TimeSpan.Zero, sms.DayTime);
        sms.DayTime = new TimeSpan(7, 30, 0);

        Assert.Equal(new TimeSpan(7, 30, 0), sms.DayTime);
        // NotSame only shows that each pair is two distinct instances; their contents are not
        // checked.
        Assert.NotSame(sms.Recipients, sms.Machines);
        Assert.NotSame(sms.SettingsWithBattery, sms.SettingsWithExternalPower);
    }

    [Fact]
    public void JsonSettingsModeGroupDefaultsAndValues()
    {
        var group = new JSonSettingsModeGroup(Parent);
        // The defaults are Interval 1, BufferSize 1 and sending off.
        Assert.Equal(1, group.Interval);
        Assert.Equal(1, group.BufferSize);
        Assert.False(group.SendingEnabled);

        group.Interval = 17;
        group.DayLimit = 40000;
        group.SendingOnAlarm = true;
        Assert.Equal(17, group.Interval);
        // Changing Interval from 1 to 17 leaves BufferSize at 1, and IsBufferUsed stays false.
        Assert.Equal(1, group.BufferSize);
        // DayLimit is unsigned, so the expected value is 40000u; the constant 40000 converts to it
        // implicitly when set.
        Assert.Equal(40000u, group.DayLimit);
        Assert.True(group.SendingOnAlarm);
        Assert.False(group.IsBufferUsed);
    }

    [Fact]
    public void JsonUrlValidation()
    {
        // A new ValidationError is attached so that ErrorList holds only this object's messages.
        var json = new Json(Parent) { ValidationError = new ValidationError() };
        Assert.Null(json["URL"]);
        Assert.True(json.Validate());

        json.URL = "http://" + new string('a', 78);
        Assert.Equal("The URL may be at most 84 characters long.", json["URL"]);
        // A space has its own message, while a tab, a newline and '#' all share the "not allowed"
        // message.
        json.URL = "http://example.com/a b";
        Assert.Equal("The URL must not contain a space.", json["URL"]);
        json.URL = "http://example.com/a\tb";
        Assert.Equal("The URL contains a character that is not allowed.", json["URL"]);
        json.URL = "http://example.com/\n";
        Assert.Equal("The URL contains a character that is not allowed.", json["URL"]);
        json.URL = "http://example.com/#x";
        Assert.Equal("The URL contains a character that is not allowed.", json["URL"]);

        // Only the current URL counts: after the earlier failures ErrorList holds the single
        // message for '#'.
        Assert.False(json.Validate());
        Assert.Equal(new[] { "The URL contains a character that is not allowed." }, json.ValidationError.ErrorList);
        // A query with '?' and '=' is accepted, and a passing Validate leaves ErrorList empty.
        json.URL = "https://example.com/upload?id=1";
        Assert.True(json.Validate());
        Assert.Empty(json.ValidationError.ErrorList);
    }

    [Fact]
    public void JsonCloudSendingOffResetsVersionsAboveSix()
    {
        // Turning cloud sending off resets JSONVersion 7 to DEFAULT_VALUE_JSON_VERSION, while
        // version 6 survives the same on and off switch.
        var json = new Json(Parent) { SendingToMelvitiaCloud = true, JSONVersion = 7 };
        json.SendingToMelvitiaCloud = false;
        Assert.Equal(Json.DEFAULT_VALUE_JSON_VERSION, json.JSONVersion);
        Assert.False(json.SendingToMelvitiaCloud);

        json.JSONVersion = 6;
        json.SendingToMelvitiaCloud = true;
        json.SendingToMelvitiaCloud = false;
        Assert.Equal(6, json.JSONVersion);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1000, true)]
    [InlineData(1001, false)]
    [InlineData(-1, false)]
    public void ModemSmsPerDayLimits(int perDay, bool valid)
    {
        // 0 and 1000 are accepted; 1001 and -1 are not. The error is reported only under
        // SMSSendingMaxPerDayWithBattery, and the similar name SMSSendingMaxPerDay stays null.
        var modem = new UModem(Parent) { ValidationError = new ValidationError(), SMSSendingMaxPerDayWithBattery = perDay };
        Assert.Equal(valid, modem["SMSSendingMaxPerDayWithBattery"] == null);
        Assert.Equal(valid, modem.Validate());
        Assert.Null(modem["SMSSendingMaxPerDay"]);
    }

    [Theory]
    [InlineData("0000", null)]
    [InlineData("12a", "The PIN must be a number from 0 to 9999.")]
    [InlineData("12345", "The PIN may have at most four digits.")]
    [InlineData("12a45", "The PIN may have at most four digits.")]
    public void ModemSimPinRules(string pin, string error)
    {
        // "0000" is accepted, so leading zeros count. A non-digit within four characters gets the
        // number message, but any five characters get the length message, even "12a45" with a
        // letter. Each failure adds exactly one entry to ErrorList.
        var modem = new UModem(Parent) { ValidationError = new ValidationError(), SIMPin = pin };
        Assert.Equal(error, modem["SIMPin"]);
        Assert.Equal(error == null, modem.Validate());
        Assert.Equal(error == null ? 0 : 1, modem.ValidationError.ErrorList.Count);
    }

    [Fact]
    public void RangesFixedLists()
    {
        var ranges = new ULoggerRangesModel(Parent);
        // The RecordIntervalValues keys are 0 to 19, and RecordIntervalRestricted is that list
        // without its first three entries.
        Assert.Equal(Enumerable.Range(0, 20), ranges.RecordIntervalValues.Keys);
        Assert.Equal(ranges.RecordIntervalValues.Skip(3), ranges.RecordIntervalRestricted);
        // Key 65535 holds "Other". Key 16 exists in the Spec list but not in the common list, and
        // the buffer list has 16 entries.
        Assert.Equal("Other", ranges.AlarmDelayValues[65535]);
        Assert.Equal("2 minutes", ranges.GprsCommonIntervalListSpec[16]);
        Assert.False(ranges.GprsCommonIntervalList.ContainsKey(16));
        Assert.Equal(16, ranges.GprsBufferIntervalList.Count);
        Assert.Equal("10 minutes  (5 samples/2 minutes)", ranges.GprsBufferIntervalListSpec[1]);
        Assert.Equal("1 hour", ranges.SignalOUTRefreshInterval[0]);
    }

    [Theory]
    [InlineData("0.0.115", "", new byte[] { 0, 1, 2, 3, 255 }, new byte[] { 0 })]
    [InlineData("0.0.129", "", new byte[] { 0, 1, 2, 3, 4, 5, 6, 255 }, new byte[] { 0 })]
    [InlineData("2.0.0", "", new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 255 }, new byte[] { 0, 1, 255 })]
    [InlineData("2.0.0", "M66", new byte[] { 0, 1, 2, 3, 4, 5, 6, 255 }, new byte[] { 0, 1, 255 })]
    public void RangesJsonVersionListsFollowFirmwareAndModem(string firmware, string modem, byte[] versions, byte[] iccidVersions)
    {
        // Firmware 0.0.115 gives keys 0 to 3 and 255, and 0.0.129 adds 4 to 6. Firmware 2.0.0 adds
        // 7 unless ModemVer is "M66", and at 2.0.0 the ICCID list grows from {0} to {0, 1, 255}.
        var ranges = new ULoggerRangesModel(new ConfigurationULogger { FwVersion = Version.Parse(firmware), ModemVer = modem });
        Assert.Equal(versions, ranges.JsonVersionList.Keys);
        Assert.Equal(iccidVersions, ranges.JsonIccidVersionList.Keys);
    }

    [Fact]
    public void RangesJsonVersionListsOfPlainConfiguration()
    {
        // A plain Configuration parent, which has no firmware version, gets the same lists as
        // firmware 0.0.115.
        var ranges = new ULoggerRangesModel(Parent);
        Assert.Equal(new byte[] { 0, 1, 2, 3, 255 }, ranges.JsonVersionList.Keys);
        Assert.Equal(new byte[] { 0 }, ranges.JsonIccidVersionList.Keys);
    }

    [Fact]
    public void RangesRecordIntervalRaisesPropertyChanged()
    {
        var ranges = new ULoggerRangesModel(Parent);
        string changed = null;
        ranges.PropertyChanged += (s, e) => changed = e.PropertyName;
        // The handler keeps the last property name raised, so the check sees the name given for
        // this one assignment.
        ranges.RecordInterval = ranges.RecordIntervalRestrictedMax;

        Assert.Equal("RecordInterval", changed);
        Assert.Equal(ranges.RecordIntervalRestrictedMax, ranges.RecordInterval);
    }
}
