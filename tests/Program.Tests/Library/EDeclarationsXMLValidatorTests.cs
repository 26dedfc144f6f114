using Optima.Utils.EDeclarationsXMLValidator;
using Xunit;

namespace Program.Tests.Library
{
    public class EDeclarationsXMLValidatorTests
    {
        private const string Xsd = @"<xsd:schema xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns=""urn:test:dekl"" targetNamespace=""urn:test:dekl"" elementFormDefault=""qualified"">
  <xsd:simpleType name=""TCelZlozenia""><xsd:restriction base=""xsd:byte""><xsd:enumeration value=""1""/><xsd:enumeration value=""2""/></xsd:restriction></xsd:simpleType>
  <xsd:simpleType name=""TKwota2""><xsd:restriction base=""xsd:decimal""><xsd:totalDigits value=""16""/><xsd:fractionDigits value=""2""/><xsd:minInclusive value=""0""/></xsd:restriction></xsd:simpleType>
  <xsd:simpleType name=""TZnakowy""><xsd:restriction base=""xsd:token""><xsd:minLength value=""2""/><xsd:maxLength value=""5""/></xsd:restriction></xsd:simpleType>
  <xsd:simpleType name=""TTekstowy""><xsd:restriction base=""xsd:string""><xsd:length value=""3""/></xsd:restriction></xsd:simpleType>
  <xsd:simpleType name=""TNrPESEL""><xsd:restriction base=""xsd:string""><xsd:pattern value=""\d{11}""/></xsd:restriction></xsd:simpleType>
  <xsd:element name=""Deklaracja""><xsd:complexType><xsd:sequence>
    <xsd:element name=""CelZlozenia"" type=""TCelZlozenia""/>
    <xsd:element name=""P_1"" type=""TKwota2""/>
    <xsd:element name=""P_10"" type=""TKwota2""/>
    <xsd:element name=""P_11"" type=""TZnakowy""/>
    <xsd:element name=""P_12"" type=""TTekstowy""/>
    <xsd:element name=""ZUSRCA"" minOccurs=""0""><xsd:complexType><xsd:sequence>
      <xsd:element name=""III"" maxOccurs=""unbounded""><xsd:complexType><xsd:sequence>
        <xsd:element name=""A""><xsd:complexType><xsd:sequence>
          <xsd:element name=""p1"" type=""xsd:string""/><xsd:element name=""p2"" type=""xsd:string""/><xsd:element name=""p4"" type=""TNrPESEL""/>
        </xsd:sequence></xsd:complexType></xsd:element>
      </xsd:sequence></xsd:complexType></xsd:element>
    </xsd:sequence></xsd:complexType></xsd:element>
    <xsd:element name=""Zalaczniki"" minOccurs=""0""><xsd:complexType><xsd:sequence>
      <xsd:element name=""Zalacznik_ORD"" maxOccurs=""unbounded""><xsd:complexType><xsd:sequence>
        <xsd:element name=""P_1"" type=""TKwota2""/>
      </xsd:sequence></xsd:complexType></xsd:element>
    </xsd:sequence></xsd:complexType></xsd:element>
  </xsd:sequence></xsd:complexType></xsd:element>
</xsd:schema>";

        /// <summary>
        /// The restrictions of TKwota2 as they appear in the message, including the trailing space
        /// every message line ends with.
        /// </summary>
        private const string Kwota = "(Wartość liczbowa: wartość musi być większa lub równa 0, ilość cyfr: 16, ilość cyfr po przecinku: 2) ";

        /// <summary>
        /// The defaults all satisfy the schema, so each test breaks only the field it overrides.
        /// </summary>
        private static string Validate(string cel = "1", string p1 = "1", string p10 = "10", string p11 = "abc", string p12 = "abc", string rest = "")
        {
            string xml = "<Deklaracja xmlns=\"urn:test:dekl\"><CelZlozenia>" + cel + "</CelZlozenia><P_1>" + p1 + "</P_1><P_10>" + p10
                + "</P_10><P_11>" + p11 + "</P_11><P_12>" + p12 + "</P_12>" + rest + "</Deklaracja>";
            IEDeclarationsXMLValidator validator = new EDeclarationsXMLValidator();
            return validator.ValidateOffline(xml, Xsd, null);
        }

        [Fact]
        public void ValidateOffline_ValidDeclarationGivesNothing_InvalidGivesThePolishText()
        {
            Assert.Equal("", Validate());
            // CelZlozenia is reported under its element name. Only the P_ fields are reported by
            // number.
            Assert.Equal("Nieprawidłowa wartość \"3\" w polu CelZlozenia. (Cel złożenia: dozwolone wartości: [1, 2]) ", Validate(cel: "3"));
        }

        [Theory]
        [InlineData("-1", "Nieprawidłowa wartość \"-1\" w polu 10. " + Kwota)]
        [InlineData("1.234", "Nieprawidłowa wartość \"1.234\" w polu 10. " + Kwota)]
        [InlineData("", "Nieuzupełnione pole 10. " + Kwota)]
        public void ValidateOffline_NumberField_NamesTheFieldByItsNumberAndListsItsRestrictions(string p10, string expected)
        {
            Assert.Equal(expected, Validate(p10: p10));
        }

        [Fact]
        public void ValidateOffline_SingleDigitField_IsNamedByItsNumberToo()
        {
            // P_1 must come out as 1 and not be confused with P_10, P_11 or P_12, which share its
            // prefix.
            Assert.Equal("Nieprawidłowa wartość \"x\" w polu 1. " + Kwota, Validate(p1: "x"));
        }

        [Theory]
        [InlineData("abcdefg", "abc", "Nieprawidłowa wartość \"abcdefg\" w polu 11. Maksymalna długość tekstu: 5. ")]
        [InlineData("a", "abc", "Nieprawidłowa wartość \"a\" w polu 11. Minimalna długość tekstu: 2. ")]
        [InlineData("abc", "abcd", "Nieprawidłowa wartość \"abcd\" w polu 12. Wymagana długość tekstu: 3. ")]
        public void ValidateOffline_TextField_TellsTheLengthItBreaks(string p11, string p12, string expected)
        {
            Assert.Equal(expected, Validate(p11: p11, p12: p12));
        }

        [Fact]
        public void ValidateOffline_ErrorInAnAttachment_NamesTheAttachmentAndItsNumber()
        {
            // The first attachment is valid. The failing one is the second, and attachments are
            // counted from 1.
            string rest = "<Zalaczniki><Zalacznik_ORD><P_1>1</P_1></Zalacznik_ORD><Zalacznik_ORD><P_1>x</P_1></Zalacznik_ORD></Zalaczniki>";

            Assert.Equal("Nieprawidłowa wartość \"x\" w polu 1 w załączniku ORD nr 2. " + Kwota, Validate(rest: rest));
        }

        [Fact]
        public void ValidateOffline_ErrorInAnInsuredPerson_NamesThePerson()
        {
            // The first person has an 11-digit PESEL and passes. The error names the second person
            // as p2 then p1, taken from the same III entry as the failing p4.
            string rest = "<ZUSRCA><III><A><p1>Nowak</p1><p2>Anna</p2><p4>12345678901</p4></A></III>"
                + "<III><A><p1>Kowalski</p1><p2>Jan</p2><p4>123</p4></A></III></ZUSRCA>";

            Assert.Equal("Pracownik: Jan Kowalski - Nieprawidłowa wartość \"123\" w polu ZUSRCA - p4. (PESEL) ", Validate(rest: rest));
        }

        [Fact]
        public void ValidateOffline_SeveralErrors_OneLineEach()
        {
            // Errors are joined with Environment.NewLine in document order. There is no newline
            // after the last one, so the split yields exactly two lines.
            string[] lines = Validate(cel: "3", p10: "-1").Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.None);

            Assert.Equal(new[] { "Nieprawidłowa wartość \"3\" w polu CelZlozenia. (Cel złożenia: dozwolone wartości: [1, 2]) ", "Nieprawidłowa wartość \"-1\" w polu 10. " + Kwota }, lines);
        }
    }
}
