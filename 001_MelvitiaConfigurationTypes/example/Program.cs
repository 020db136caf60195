/*
 * Lists the JSON versions offered for the firmware version given on the command line, then sets a
 * GPRS URL and a SIM PIN on a modem model, validates both and prints each error under its field.
 */
using System;
using Melvitia.Configuration.Types;
using Melvitia.Configuration.Types.Ranges.ULogger;
using Melvitia.Configuration.Types.ULogger;

// Usage: <firmware version> <JSON URL> <SIM PIN> [modem version]
var configuration = new ConfigurationULogger { FwVersion = Version.Parse(args[0]), ModemVer = args.Length > 3 ? args[3] : "" };

Console.WriteLine("JSON versions for firmware " + configuration.FwVersion + ":");
foreach (var version in new ULoggerRangesModel(configuration).JsonVersionList)
    Console.WriteLine("  " + version.Key + ": " + version.Value);

var modem = new UModem(configuration) { ValidationError = new ValidationError(), SIMPin = args[2] };
modem.Gprs.ValidationError = new ValidationError();
modem.Gprs.URL = args[1];
modem.Gprs.Validate();
// The GPRS part and the modem keep separate error lists, so each message is printed with its own
// label.
modem.Validate();
foreach (string error in modem.Gprs.ValidationError.ErrorList)
    Console.WriteLine("URL: " + error);
foreach (string error in modem.ValidationError.ErrorList)
    Console.WriteLine("SIM PIN: " + error);
