/*
 * Turns a SOAP sensor message into a verifier object. Parse validates the text against embedded
 * XSD schemas while loading it, then walks Envelope, Body and the method element. It matches that
 * element's name and xmlns against fixed tables, hands the element to the matching parser and
 * reports the chosen kind through its out parameter. The static tables map quantity and unit codes
 * to display names, binary state labels and decimal places. GetQU combines them after checking
 * that the unit is one the quantity allows. The static tables are filled once, while Parse
 * rebuilds its schema set and method tables on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using WebSensorParser.Verifiers;

namespace WebSensorParserNetStd.Converters
{
    public class WebSensorXmlConverter
    {
        /// <summary>
        /// Quantity codes, the keys of both QuantitiesByCodes and QUs. Both dictionaries use the
        /// default string comparer, so GetQU needs exact, case-sensitive codes.
        /// </summary>
        public const string QCODE_Temp = "Temp";
        public const string QCODE_RelHum = "RelHum";
        public const string QCODE_AbsHum = "AbsHum";
        public const string QCODE_SpecHum = "SpecHum";
        public const string QCODE_MixPro = "MixPro";
        public const string QCODE_SpecEnt = "SpecEnt";
        public const string QCODE_DewPoint = "DewPoint";
        public const string QCODE_Press = "Press";
        public const string QCODE_RelayOut = "RelayOut";
        public const string QCODE_BinIn = "BinIn";
        public const string QCODE_CO2 = "CO2";
        public const string QCODE_CO2Level = "CO2Level";
        public const string QCODE_P8xTemp = "P8xTemp";
        public const string QCODE_P8xRelHum = "P8xRelHum";
        public const string QCODE_Humidex = "Humidex";

        /// <summary>
        /// Unit codes, the keys of UnitsByCodes and the members of each allowed-unit list in QUs.
        /// GetQU compares them case-sensitively, so "f" does not match UCODE_F.
        /// </summary>
        public const string UCODE_C = "C";
        public const string UCODE_F = "F";
        public const string UCODE_percent = "percent";
        public const string UCODE_gm3 = "gm3";
        public const string UCODE_gkg = "gkg";
        public const string UCODE_kjkg = "kjkg";
        public const string UCODE_hPa = "hPa";
        public const string UCODE_PSI = "PSI";
        public const string UCODE_inHg = "inHg";
        public const string UCODE_mBar = "mBar";
        public const string UCODE_ozin2 = "ozin2";
        public const string UCODE_mmHg = "mmHg";
        public const string UCODE_inH2O = "inH2O";
        public const string UCODE_kPa = "kPa";
        public const string UCODE_state = "state";
        public const string UCODE_none = "none";
        public const string UCODE_ppm = "ppm";

        /// <summary>
        /// Display data per quantity code. BinDesc0 and BinDesc1 label a binary value of 0 and 1.
        /// For RelayOut, 0 reads "Open" and 1 "Closed"; BinIn is the reverse, so a 1 reads "Open".
        /// For CO2Level, 1 reads "Active". The other quantities keep plain "0" and "1". P8xTemp and
        /// P8xRelHum carry the same display names as Temp and RelHum.
        /// </summary>
        private static readonly Dictionary<string, Q> QuantitiesByCodes = new Dictionary<string, Q>
        {
            { QCODE_Temp, new Q { Name = "Temperature", BinDesc0 = "0", BinDesc1 = "1"} },
            { QCODE_RelHum, new Q { Name = "Relative humidity", BinDesc0 = "0", BinDesc1 = "1" } },
            { QCODE_AbsHum, new Q { Name = "Absolute humidity", BinDesc0 = "0", BinDesc1 = "1" } },
            { QCODE_SpecHum, new Q { Name = "Specific humidity", BinDesc0 = "0", BinDesc1 = "1" } },
            { QCODE_MixPro, new Q { Name = "Mixing proportion", BinDesc0 = "0", BinDesc1 = "1" } },
            { QCODE_SpecEnt, new Q { Name = "Specific enthalpy", BinDesc0 = "0", BinDesc1 = "1" } },
            { QCODE_DewPoint, new Q { Name = "Dew point", BinDesc0 = "0", BinDesc1 = "1" } },
            { QCODE_Press, new Q { Name = "Pressure", BinDesc0 = "0", BinDesc1 = "1" } },
            { QCODE_RelayOut, new Q { Name = "Relay output", BinDesc0 = "Open", BinDesc1 = "Closed" } },
            { QCODE_BinIn, new Q { Name = "Binary intput", BinDesc0 = "Closed", BinDesc1 = "Open" } },
            { QCODE_CO2, new Q { Name = "CO2", BinDesc0 = "0", BinDesc1 = "1" } },
            { QCODE_CO2Level, new Q { Name = "CO2 Level", BinDesc0 = "Inactive", BinDesc1 = "Active"} },
            {QCODE_P8xTemp, new Q { Name = "Temperature", BinDesc0 = "0", BinDesc1 = "1"}},
            {QCODE_P8xRelHum, new Q { Name = "Relative humidity", BinDesc0 = "0", BinDesc1 = "1"}},
            {QCODE_Humidex, new Q { Name = "Humidex", BinDesc0 = "0", BinDesc1 = "1"}},
        };

        /// <summary>
        /// Display symbol and decimal places per unit code. Most units use one decimal; PSI uses 3,
        /// inHg and kPa use 2, and state, none and ppm use 0. The none unit's symbol is empty. The
        /// dictionary is public, so code outside this class can read it directly.
        /// </summary>
        public static readonly Dictionary<string, U> UnitsByCodes = new Dictionary<string, U>
        {
            {UCODE_C, new U { Name = "°C", DecimalPlaces = 1 }},
            {UCODE_F, new U { Name = "°F", DecimalPlaces = 1 }},
            {UCODE_percent, new U { Name = "%", DecimalPlaces = 1 }},
            {UCODE_gm3, new U { Name = "g/m^3", DecimalPlaces = 1 }},
            {UCODE_gkg, new U { Name = "g/kg", DecimalPlaces = 1 }},
            {UCODE_kjkg, new U { Name = "kJ/kg", DecimalPlaces = 1 }},
            {UCODE_hPa, new U { Name = "hPa", DecimalPlaces = 1 }},
            {UCODE_PSI, new U { Name = "PSI", DecimalPlaces = 3 }},
            {UCODE_inHg, new U { Name = "inHg", DecimalPlaces = 2 }},
            {UCODE_mBar, new U { Name = "mBar", DecimalPlaces = 1 }},
            {UCODE_ozin2, new U { Name = "oz/in^2", DecimalPlaces = 1 }},
            {UCODE_mmHg, new U { Name = "mmHg", DecimalPlaces = 1 }},
            {UCODE_inH2O, new U { Name = "inH2O", DecimalPlaces = 1 }},
            {UCODE_kPa, new U { Name = "kPa", DecimalPlaces = 2 }},
            {UCODE_state, new U { Name = "state", DecimalPlaces = 0 }},
            {UCODE_none, new U { Name = "", DecimalPlaces = 0 }},
            {UCODE_ppm, new U { Name = "ppm", DecimalPlaces = 0 }},
        };

        /// <summary>
        /// Value type of QUs, the table of units that each quantity code permits. Most codes allow
        /// one unit; Temp, DewPoint and P8xTemp allow C or F, and Press allows eight pressure
        /// units. GetQU treats a one-entry uCodes array differently from a longer one. Moving a
        /// code between one and several units therefore changes which GetQU overload accepts it and
        /// whether the uCode argument matters.
        /// </summary>
        private class QuantUnitsCode
        {
            /// <summary>
            /// Repeats the key the entry is stored under; every entry in QUs passes the same
            /// constant as key and as qCode.
            /// </summary>
            public string qCode;
            public string[] uCodes;
            public QuantUnitsCode(string qCode, string[] uCodes)
            {
                this.qCode = qCode;
                this.uCodes = uCodes;
            }
        }

        //<xsd:simpleType name="qCodeType">
        private static readonly Dictionary<string, QuantUnitsCode> QUs = new Dictionary<string, QuantUnitsCode>
        {
            {QCODE_Temp, new QuantUnitsCode(QCODE_Temp, new[]{UCODE_C,UCODE_F})},
            {QCODE_RelHum, new QuantUnitsCode(QCODE_RelHum, new[]{UCODE_percent})},
            {QCODE_AbsHum, new QuantUnitsCode(QCODE_AbsHum, new[]{UCODE_gm3})},
            {QCODE_SpecHum, new QuantUnitsCode(QCODE_SpecHum, new[]{UCODE_gkg})},
            {QCODE_MixPro, new QuantUnitsCode(QCODE_MixPro, new[]{UCODE_gkg})},
            {QCODE_SpecEnt, new QuantUnitsCode(QCODE_SpecEnt, new[]{UCODE_kjkg})},
            {QCODE_DewPoint, new QuantUnitsCode(QCODE_DewPoint, new[]{UCODE_C,UCODE_F})},
            {QCODE_Press, new QuantUnitsCode(QCODE_Press, new[]
                {
                    UCODE_hPa,//<xsd:enumeration value="hPa" />
                    UCODE_PSI,//<xsd:enumeration value="PSI" />
                    UCODE_inHg,//<xsd:enumeration value="inHg" />
                    UCODE_mBar,//<xsd:enumeration value="mBar" />
                    UCODE_ozin2,//<xsd:enumeration value="ozin2" />
                    UCODE_mmHg,//<xsd:enumeration value="mmHg" />
                    UCODE_inH2O,//<xsd:enumeration value="inH2O" />
                    UCODE_kPa,//<xsd:enumeration value="kPa" />
                }
            )},
            {QCODE_RelayOut, new QuantUnitsCode(QCODE_RelayOut, new[]{UCODE_state})},
            {QCODE_BinIn, new QuantUnitsCode(QCODE_BinIn, new[]{UCODE_state})},
            {QCODE_CO2, new QuantUnitsCode(QCODE_CO2, new[]{UCODE_ppm})},
            {QCODE_CO2Level, new QuantUnitsCode(QCODE_CO2Level, new[]{UCODE_state})},
            {QCODE_P8xTemp, new QuantUnitsCode(QCODE_P8xTemp, new[]{UCODE_C, UCODE_F})},
            {QCODE_P8xRelHum, new QuantUnitsCode(QCODE_P8xRelHum, new[]{UCODE_percent})},
            {QCODE_Humidex, new QuantUnitsCode(QCODE_Humidex, new[]{UCODE_C})},
        };

        /// <summary>
        /// Pairs a method element name with the namespace URI that the element's xmlns attribute
        /// must equal; Parse builds one per SoapMethodEnum value.
        /// </summary>
        public class SoapMethod
        {
            public string MethodName { get; set; }
            public string NameSpace { get; set; }
        }

        /// <summary>
        /// Quantity display data: a readable name plus the texts shown for a binary reading of 0
        /// and 1.
        /// </summary>
        public class Q
        {
            public string Name { get; set; }
            public string BinDesc0 { get; set; }
            public string BinDesc1 { get; set; }
        }

        /// <summary>
        /// Unit display data: Name is the printed symbol, and DecimalPlaces is the count of digits
        /// after the decimal point.
        /// </summary>
        public class U
        {
            public string Name { get; set; }
            public int DecimalPlaces { get; set; }
        }

        /// <summary>
        /// Result of GetQU. It holds the Q and U instances from the static tables, not copies,
        /// because both are classes; setting their properties changes what later calls return.
        /// </summary>
        public class QUInfo
        {
            public Q Quantity { get; set; }
            public U Unit { get; set; }
        }

        /// <summary>
        /// Returns the parser's result typed as object; the caller uses the out value to know the
        /// concrete type, for example TxxxxCo2 yields a TxxxxCO2Verifier. Schema and structure
        /// problems surface as XmlException and a missing or wrong xmlns as a plain Exception.
        /// Field failures in the Txxxx parsers surface as ParseException.
        /// </summary>
        public static Object Parse(string xml, out SoapMethodEnum method)
        {
            // Schema files compiled into the assembly as resources. Each file name is prefixed
            // with "WebSensorParserNetStd.Schemas." to form the resource name, so renaming a file
            // or the resource namespace makes the stream null and loading fails.
            string[] xsds =
            {
                "soap3rdPartyDevice.xsd",
                "soapHx5xx.xsd",
                "soapHx5xxCO2.xsd",
                "soapHx5xxCO2_v2.xsd",
                "soapHx5xx_v2.xsd",
                "soapModemTxHx.xsd",
                "soapMSx.xsd",
                "soapP2520.xsd",
                "soapP85xx_v2.xsd",
                "soapP8xxx.xsd",
                "soapP8xxxBinIn.xsd",
                "soapTx5xxCO2.xsd",
                "soapTx5xx_v2.xsd",
                "soap_1_1_envelope.xsd"
            };
            var schemas = new XmlSchemaSet();
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            foreach (var xsd in xsds)
            {
                using (Stream stream = assembly.GetManifestResourceStream("WebSensorParserNetStd.Schemas." + xsd))
                using (XmlReader reader = XmlReader.Create(stream))
                {
                    // A null target namespace makes the set use each schema's own targetNamespace.
                    schemas.Add(null, reader);
                }
            }

            // Validation happens while doc.Load reads the input; identity constraints are
            // enforced, and warnings are raised as events like errors.
            var settings = new XmlReaderSettings
            {
                ValidationType = ValidationType.Schema,
                ValidationFlags = XmlSchemaValidationFlags.ProcessIdentityConstraints | XmlSchemaValidationFlags.ReportValidationWarnings,
                Schemas = schemas
            };
            // Every validation event throws, warning or error alike, because the severity is not
            // checked; the first problem aborts doc.Load.
            settings.ValidationEventHandler += (s, e) =>
            {
                throw new XmlException("Schema validation error: " + e.Message);
            };


            // IsElement rejects null and any non-element node, such as a comment, which FirstChild
            // can return.
            bool IsElement(XmlNode node)
            {
                return node != null && node.NodeType == XmlNodeType.Element;
            }

            // Compares lower-cased local names, so prefix and letter case are ignored:
            // soap:Envelope, ENVELOPE and envelope all pass.
            void VerifyNode(XmlNode node, string locName)
            {
                if (!IsElement(node) || node.LocalName.ToLower() != locName.ToLower())
                {
                    throw new XmlException("Mising element node '" + locName + "'");
                }
            }


            var doc = new XmlDocument();
            // The reader's settings refuse any DTD, so no external entity is fetched while the
            // document loads through it.
            doc.XmlResolver = null;
            // Loading through the validating reader means an invalid document throws here, before
            // any of the structural checks below run.
            using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
            {
                doc.Load(reader);
            }

            // Keys are lower-case because the element's local name is lower-cased before lookup,
            // so matching ignores case. Every value here also has an entry in methods, so the
            // methods[method] lookup below cannot miss.
            Dictionary<string, SoapMethodEnum> methodNames = new Dictionary<string, SoapMethodEnum>
            {
                {"inserthx5xxsample", SoapMethodEnum.Hxxxx},
                {"inserthx5xxsamplev2", SoapMethodEnum.Hxxxx_V2},
                {"inserttx5xxsample", SoapMethodEnum.Txxxx},
                {"insertp85xxsample", SoapMethodEnum.P85xx},
                {"insertp8xxxsample", SoapMethodEnum.P8xxx},
                {"insertmodemtxhxsample", SoapMethodEnum.ModemSens},
                {"insertmsxsample", SoapMethodEnum.MSx},
                {"insertp2520sample", SoapMethodEnum.P2520},
                {"insert3rdpartydevicesample", SoapMethodEnum.ThirdPartyDev},
                { "inserthx5xxco2sample", SoapMethodEnum.HxxxxCo2},
                {"inserthx5xxco2samplev2", SoapMethodEnum.HxxxxCo2_V2},
                {"inserttx5xxco2sample", SoapMethodEnum.TxxxxCo2},
                {"insertp8xxxbininsample", SoapMethodEnum.P8xxxBinIn},
            };
            // Expected namespace per method kind. The comparison below lower-cases both sides, so
            // a URI that differs only in letter case is accepted.
            Dictionary<SoapMethodEnum, SoapMethod> methods = new Dictionary<SoapMethodEnum, SoapMethod>();
            methods.Add(SoapMethodEnum.Hxxxx, new SoapMethod()
            {
                MethodName = "InsertHx5xxSample",
                NameSpace = "http://meldavia.cz/schemas/soapHx5xx.xsd"
            });
            methods.Add(SoapMethodEnum.Hxxxx_V2, new SoapMethod()
            {
                MethodName = "InsertHx5xxSampleV2",
                NameSpace = "http://meldavia.cz/schemas/soapHx5xx_v2.xsd"
            });

            methods.Add(SoapMethodEnum.Txxxx, new SoapMethod()
            {
                MethodName = "InsertTx5xxSample",
                NameSpace = "http://meldavia.cz/schemas/soapTx5xx_v2.xsd"
            });

            methods.Add(SoapMethodEnum.P85xx, new SoapMethod()
            {
                MethodName = "InsertP85xxSample",
                NameSpace = "http://meldavia.cz/schemas/soapP85xx_v2.xsd"
            });

            methods.Add(SoapMethodEnum.P8xxx, new SoapMethod()
            {
                MethodName = "InsertP8xxxSample",
                NameSpace = "http://meldavia.cz/schemas/soapP8xxx.xsd"
            });

            methods.Add(SoapMethodEnum.ModemSens, new SoapMethod()
            {
                MethodName = "InsertModemTxHxSample",
                NameSpace = "http://meldavia.cz/schemas/soapTxHx.xsd"
            });

            methods.Add(SoapMethodEnum.MSx, new SoapMethod()
            {
                MethodName = "InsertMSxSample",
                NameSpace = "http://meldavia.cz/schemas/soapMSx.xsd"
            });

            methods.Add(SoapMethodEnum.P2520, new SoapMethod()
            {
                MethodName = "InsertP2520Sample",
                NameSpace = "http://meldavia.cz/schemas/soapP2520.xsd"
            });

            methods.Add(SoapMethodEnum.ThirdPartyDev, new SoapMethod()
            {
                MethodName = "Insert3rdPartyDeviceSample",
                NameSpace = "http://meldavia.cz/schemas/soap3rdPartyDevice.xsd"
            });

            methods.Add(SoapMethodEnum.HxxxxCo2, new SoapMethod()
            {
                MethodName = "InsertHx5xxCO2Sample",
                NameSpace = "http://meldavia.cz/schemas/soapHx5xxCO2.xsd"
            });

            methods.Add(SoapMethodEnum.HxxxxCo2_V2, new SoapMethod()
            {
                MethodName = "InsertHx5xxCO2SampleV2",
                NameSpace = "http://meldavia.cz/schemas/soapHx5xxCO2_v2.xsd"
            });

            methods.Add(SoapMethodEnum.TxxxxCo2, new SoapMethod()
            {
                MethodName = "InsertTx5xxCO2Sample",
                NameSpace = "http://meldavia.cz/schemas/soapTx5xxCO2.xsd"
            });

            methods.Add(SoapMethodEnum.P8xxxBinIn, new SoapMethod()
            {
                MethodName = "InsertP8xxxBinInSample",
                NameSpace = "http://meldavia.cz/schemas/soapP8xxxBinIn.xsd"
            });

            // The document element must be named Envelope, matched by local name through
            // VerifyNode.
            var envelope = doc.DocumentElement;  //<xsd:element name="Envelope" type="SoapEnvelopeType"/>
            VerifyNode(envelope, "envelope");
            // Body must be the envelope's very first child node; a Header element or a comment
            // placed before it fails VerifyNode.
            XmlNode bodyNode = envelope.FirstChild; //<xsd:element name="Body" type="SoapBodyType"/>
            VerifyNode(bodyNode, "body");
            // The method element must likewise be Body's first child node, and only that node is
            // examined; any later siblings are ignored.
            var methodNode = bodyNode.FirstChild;
            if (!IsElement(methodNode))
            {
                throw new XmlException("Mising element 'soap method'");
            }
            // Lower-casing here pairs with the lower-case keys of methodNames.
            string methodName = methodNode.LocalName.ToLower();
            if (!methodNames.ContainsKey(methodName))
            {
                throw new XmlException("Unknown method name found: " + methodNode.LocalName);
            }
            method = methodNames[methodName];

            var acceptedMethod = methods[method];
            // Attributes["xmlns"] finds only a default namespace declared on the method element
            // itself. A namespace inherited from Body, or one bound to a prefix, yields null and
            // fails here.
            var xmlns = methodNode.Attributes["xmlns"];
            if (xmlns == null)
            {
                // This is a plain Exception rather than an XmlException, so a caller that catches
                // only XmlException does not see this failure.
                throw new Exception("Method xmlns atribut not found");
            }
            if (acceptedMethod.NameSpace.ToLower() != xmlns.Value.ToLower())
            {
                throw new Exception("Bad xmlns found for method");
            }
            // Sends the method element to its parser. V2 kinds go to the ParseV2 entry points,
            // which, as TxxxxCO2Parser shows, read alarms1 and alarms2 instead of a single alarms
            // field.
            switch (method)
            {
                case SoapMethodEnum.Hxxxx:
                    return HxxxxParser.Parse(methodNode);
                case SoapMethodEnum.Hxxxx_V2:
                    return HxxxxParser.ParseV2(methodNode);
                case SoapMethodEnum.Txxxx:
                    return TxxxxParser.Parse(methodNode);
                case SoapMethodEnum.P85xx:
                    return P85xxParser.Parse(methodNode);
                case SoapMethodEnum.P8xxx:
                    return P8xxxParser.Parse(methodNode);
                case SoapMethodEnum.MSx:
                    return MSxParser.Parse(methodNode);
                case SoapMethodEnum.P2520:
                    return P2520Parser.Parse(methodNode);
                case SoapMethodEnum.HxxxxCo2:
                    return HxxxxCO2Parser.Parse(methodNode);
                case SoapMethodEnum.HxxxxCo2_V2:
                    return HxxxxCO2Parser.ParseV2(methodNode);
                case SoapMethodEnum.TxxxxCo2:
                    return TxxxxCO2Parser.Parse(methodNode);
                case SoapMethodEnum.P8xxxBinIn:
                    return P8xxxBinInParser.Parse(methodNode);
                default:
                    throw new NotImplementedException("todo");
            }

        }
        /*<xsd:element name="Unit">
            <xsd:simpleType>
            <xsd:restriction base="xsd:string">
                <xsd:enumeration value="C" /> =   C        °C        Celsius degrees
	            <xsd:enumeration value="F" /> =   F        °F        Fahrenheit degrees
                <xsd:enumeration value="percent"/> percent                      Percent
                <xsd:enumeration value="gm3" />    gm3    g/m^3                 Gramme / Cubic meter
                <xsd:enumeration value="gkg" />    gkg    g/kg                  Grammes / Kilogram
                <xsd:enumeration value="kjkg" />   kjkg   kJ/kg                 KiloJoules / Kilogram
                <xsd:enumeration value="hPa" />    hPa    hPa                   Hecto Pascal
                <xsd:enumeration value="PSI" />    PSI    PSI                   Pounds / Square inch
                <xsd:enumeration value="inHg" />   inHg   inHg                  Inch of mercury column
                <xsd:enumeration value="mBar" />   mBar   mBar                  Millibar
                <xsd:enumeration value="ozin2" />  ozin2  oz/in^2               Ounces / Square inch
                <xsd:enumeration value="mmHg" />   mmHg   mmHg                  Millimeter of mercury column
                <xsd:enumeration value="inH2O" />  inH2O  inH2O                 Inch of water column
                <xsd:enumeration value="kPa" />    kPa    kPa                   Kilopascal
                <xsd:enumeration value="state" />  state  state                 State
                <xsd:enumeration value="none" />   none   none (pressure 0-2v)  No unit
                <xsd:enumeration value="ppm" />    ppm    ppm                   Parts per million*/

        /*<xsd:element name="Quantity">
            <xsd:simpleType>
                <xsd:restriction base="xsd:string">
                <xsd:enumeration value="Temp" />     Temp       Temperature                   BinDesc0:"0"     BinDesc1:"1"
                <xsd:enumeration value="RelHum" />   RelHum     Relative humidity             BinDesc0:"0"     BinDesc1:"1"
                <xsd:enumeration value="AbsHum" />   AbsHum     Absolute humidity             BinDesc0:"0"     BinDesc1:"1"
                <xsd:enumeration value="SpecHum" />  SpecHum    Specific humidity             BinDesc0:"0"     BinDesc1:"1"
                <xsd:enumeration value="MixPro" />   MixPro     Mixing proportion             BinDesc0:"0"     BinDesc1:"1"
                <xsd:enumeration value="SpecEnt" />  SpecEnt    Specific enthalpy             BinDesc0:"0"     BinDesc1:"1"
                <xsd:enumeration value="DewPoint" /> DewPoint   Dew point                     BinDesc0:"0"     BinDesc1:"1"
                <xsd:enumeration value="Press" />    Press      Pressure                      BinDesc0:"0"     BinDesc1:"1"
                <xsd:enumeration value="RelayOut" /> RelayOut   Relay output                  BinDesc0:"Open"  BinDesc1:"Closed"
	            <xsd:enumeration value="BinIn" />    BinIn      Binary intput                 BinDesc0:"Closed" BinDesc1:"Open"
                <xsd:enumeration value="CO2" />      CO2        CO2                           BinDesc0:"0"     BinDesc1:"1"
                <xsd:enumeration value="CO2Level" /> CO2Level   CO2 Level                     BinDesc0:"Inactive" BinDesc1:"Active"
                <xsd:enumeration value="P8xTemp" />  P8xTemp    Temperature                   BinDesc0:"0"     BinDesc1:"1"
                <xsd:enumeration value="P8xRelHum" />P8xRelHum  Relative humidity             BinDesc0:"0"     BinDesc1:"1"
                <xsd:enumeration value="Humidex" />  Humidex    Humidex                       BinDesc0:"0"     BinDesc1:"1"
                </xsd:restriction>
            </xsd:simpleType>
            </xsd:element>*/

        public static QUInfo GetQU(string qCode, string uCode)
        {
            // An unknown qCode throws KeyNotFoundException from this indexer, and a null qCode
            // throws ArgumentNullException. For a quantity with a single allowed unit, uCode is
            // ignored: GetQU("RelHum", "C") still returns the percent unit. Otherwise uCode must
            // match a list entry exactly: GetQU("Temp", "F") gives °F with one decimal, while "K",
            // "f" or null throws KeyNotFoundException.
            var qu = QUs[qCode];
            if (qu.uCodes.Count() == 1)
            {
                return new QUInfo()
                {
                    Quantity = QuantitiesByCodes[qCode],
                    Unit = UnitsByCodes[qu.uCodes[0]]
                };
            }
            if (!QUs[qCode].uCodes.Contains(uCode))
            {
                throw new KeyNotFoundException();
            }

            return new QUInfo()
            {
                Quantity = QuantitiesByCodes[qCode],
                Unit = UnitsByCodes[uCode]
            };
        }

        public static QUInfo GetQU(string qCode)
        {
            // Serves only quantities with exactly one allowed unit. GetQU("CO2") returns ppm with
            // 0 decimals, while a multi-unit code such as Temp or Press throws
            // KeyNotFoundException.
            var qu = QUs[qCode];
            if (qu.uCodes.Count() != 1)
            {
                throw new KeyNotFoundException();
            }

            return new QUInfo()
            {
                Quantity = QuantitiesByCodes[qCode],
                Unit = UnitsByCodes[qu.uCodes[0]]
            };
        }
    }
}
