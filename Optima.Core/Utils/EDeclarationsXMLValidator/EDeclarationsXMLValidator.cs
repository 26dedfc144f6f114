/*
 * Validates an e-declaration XML string against an XSD schema and turns each schema error into a
 * readable message in the user's language. The schema comes either from the document's own
 * schemaLocation hint or from an XSD string the caller passes in. While an XmlReader walks the
 * document, a Tree mirrors the element nesting, and the validation event handler marks the tree's
 * current node with the failing element's value, type and facet restrictions. Once reading ends,
 * the tree is walked again and one message is built per erroneous path. Attachment and ZUS
 * employee paths get extra context. The result is a single newline-joined string, which is empty
 * when nothing failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace Optima.Utils
{
    namespace EDeclarationsXMLValidator
    {
        /// <summary>
        /// Holds per-call state in fields (validationTree, lastXmlText) that the validation
        /// callback writes into, so one instance handles one validation at a time.
        /// </summary>
        public class EDeclarationsXMLValidator : IEDeclarationsXMLValidator
        {
            /// <summary>
            /// Fallback message used whenever the schema cannot be loaded or used; set once in the
            /// constructor and reused by every schema-related exception path.
            /// </summary>
            private readonly string SchemaEPlatformaPogramistowMBezpiecznik;
            /// <summary>
            /// Tree mirroring the element nesting of the document being read; created at the start
            /// of ValidateInternal, used by the event handler and CollectValidationErrors, then set
            /// to null.
            /// </summary>
            private Tree validationTree;
            /// <summary>
            /// Text content of the most recent Text node, passed as the field value when an error
            /// is recorded; it is reset to "" after each Read returns.
            /// </summary>
            private string lastXmlText;

            /// <summary>
            /// Maps lower-cased schema type names to a human-readable description of the type; keys
            /// must be lower case because GetTypeDescription looks them up with ToLower().
            /// </summary>
            private Dictionary<string, string> enumerationNamesSlownikTypowDanych;

            public EDeclarationsXMLValidator()
            {
                // bezpiecznik w przypadku nie znalezienia schemy w repozytorium ePUAP
                SchemaEPlatformaPogramistowMBezpiecznik = EDeclarationsXMLValidatorResources.EDelaracje_Validator_BrakSchematuEPUAP;
                enumerationNamesSlownikTypowDanych = new Dictionary<string, string>();
                // Fills the type description dictionary once per instance; it must run before any
                // message is formatted.
                FillEnumerationNames();
            }

            #region IEDeclarationsXMLValidator Members

            /// <summary>
            /// Online variant: passing an empty XSD makes ValidateInternal fetch the schema named
            /// in the document's schemaLocation attributes.
            /// </summary>
            public string Validate(string xmlstring, object deklaracja)
            {
                return ValidateInternal(xmlstring, "", deklaracja);
            }

            /// <summary>
            /// Uses the supplied XSD text when it is non-empty; a null or empty xsdString falls
            /// back to the same schemaLocation lookup as Validate.
            /// </summary>
            public string ValidateOffline(string xmlString, string xsdString, object deklaracja)
            {
                return ValidateInternal(xmlString, xsdString, deklaracja);
            }

            #endregion

            /// <summary>
            /// Reads the whole document through a validating reader, then collects the errors
            /// recorded on the tree. The tree must exist before reading starts, because the event
            /// handler writes into validationTree.CurrentNode while Read() runs.
            /// </summary>
            private string ValidateInternal(string xmlstring, string xsdString, object deklaracja)
            {
                // tworzenie drzewa walidacji
                validationTree = new Tree();

                // pobranie schemy, tworzenie ustawien, wykonywanie walidacji
                XmlReaderSettings xmlSettings = null;

                // nie podano schemy do weryfikaji poprawnosci xml, szukanie wg. wskazania z atrybutu schemalocation lub noscemalocation,
                if (string.IsNullOrEmpty(xsdString))
                {
                    // Schema located through the document's xsi:schemaLocation / schemaLocation /
                    // xsi:noNamespaceSchemaLocation attribute; this may throw ApplicationException
                    // before any reading starts.
                    xmlSettings = CreateSettings(xmlstring);
                }
                else
                {
                    // Schema compiled from the caller's XSD under the namespace taken from the
                    // root element's xmlns attribute.
                    xmlSettings = CreateSettingsFromXsd(xmlstring, xsdString);
                }

                // With a handler attached, schema errors are reported to XmlValidationEventHandler
                // instead of ending the read at the first error, so every failing element can be
                // recorded.
                xmlSettings.ValidationEventHandler += XmlValidationEventHandler;

                try
                {
                    // Validation events fire inside xmlReader.Read(), before the loop body runs
                    // for that node, so the handler still sees lastXmlText and CurrentNode as they
                    // were left by the previous iteration.
                    using (StringReader stringReader = new StringReader(xmlstring))
                    {
                        using (XmlReader xmlReader = XmlReader.Create(stringReader, xmlSettings))
                        {
                            while (xmlReader.Read())
                            {
                                // Cleared on every node, so a text value only survives until the
                                // next Read call, which is the one that validates the element's
                                // end.
                                lastXmlText = "";

                                // Each start tag opens a child node, so CurrentNode tracks the
                                // element whose content is being validated.
                                if (xmlReader.NodeType == XmlNodeType.Element)
                                {
                                    lastXmlText = "";
                                    validationTree.CreateNode(xmlReader.LocalName);
                                    // Self-closing elements produce no EndElement, so the node is
                                    // closed at once to keep the tree depth in step with the
                                    // reader.
                                    if (xmlReader.IsEmptyElement)
                                        validationTree.CloseCurrentNode();
                                }

                                // Remembers the element's text so a later value error can show
                                // what was entered.
                                if (xmlReader.NodeType == XmlNodeType.Text)
                                    lastXmlText = xmlReader.Value;

                                // Closing the node returns CurrentNode to the parent, matching the
                                // reader's position after the end tag.
                                if (xmlReader.NodeType == XmlNodeType.EndElement)
                                {
                                    validationTree.CloseCurrentNode();
                                    lastXmlText = "";
                                }
                            }
                        }
                    }
                }
                catch (XmlSchemaValidationException)
                {
                    // Any schema validation exception that escapes the handler is turned into an
                    // ApplicationException carrying the fallback schema message.
                    throw new ApplicationException(SchemaEPlatformaPogramistowMBezpiecznik);
                }

                // wykonanie polecenia Validate zakonczylo sie sukcesem, teraz szukanie bledow w drzewie walidacji
                string validationResult = CollectValidationErrors(xmlstring);

                // Dropped after use so the next call starts from a fresh tree and no nodes are
                // kept between validations.
                validationTree = null;

                return validationResult;
            }

            #region EDeclarationsXMLValidator: Metody prywatne

            /// <summary>
            /// Registers the descriptions used in the parentheses after an error message. Text
            /// types map to "" because FormatErrorMessage reports length limits for them
            /// separately. Each key must be unique, since a repeated Add would throw
            /// ArgumentException.
            /// </summary>
            private void FillEnumerationNames()
            {
                enumerationNamesSlownikTypowDanych.Add("tznakowy", "");
                enumerationNamesSlownikTypowDanych.Add("ttekstowy", "");
                enumerationNamesSlownikTypowDanych.Add("token", "");
                enumerationNamesSlownikTypowDanych.Add("tnrvatue", EDeclarationsXMLValidatorResources.EdeklaracjeValidator_NIP_UE);
                enumerationNamesSlownikTypowDanych.Add("tkodkraju", EDeclarationsXMLValidatorResources.EDelaracjeValidator_Kod_kraju);
                enumerationNamesSlownikTypowDanych.Add("tkodgminy", EDeclarationsXMLValidatorResources.EDelaracjeValidator_KodGminy);
                enumerationNamesSlownikTypowDanych.Add("tprocentowy", EDeclarationsXMLValidatorResources.EDelaracjeValidator_Procent);
                enumerationNamesSlownikTypowDanych.Add("tcalkowity", EDeclarationsXMLValidatorResources.EDelaracjeValidator_Liczba);
                enumerationNamesSlownikTypowDanych.Add("tnaturalny", " " + EDeclarationsXMLValidatorResources.EDelaracjeValidator_Liczba);
                enumerationNamesSlownikTypowDanych.Add("trzeczywisty", EDeclarationsXMLValidatorResources.EDelaracjeValidator_Liczba);
                enumerationNamesSlownikTypowDanych.Add("tkwota2", EDeclarationsXMLValidatorResources.EDelaracjeValidator_LiczbaWartosc);
                enumerationNamesSlownikTypowDanych.Add("tkwotac", EDeclarationsXMLValidatorResources.EDelaracjeValidator_LiczbaWartosc);
                enumerationNamesSlownikTypowDanych.Add("tkwota2nieujemna", EDeclarationsXMLValidatorResources.EDelaracjeValidator_LiczbaWartosc);
                enumerationNamesSlownikTypowDanych.Add("tkwotacnieujemna", EDeclarationsXMLValidatorResources.EDelaracjeValidator_LiczbaWartosc);
                enumerationNamesSlownikTypowDanych.Add("tdata", EDeclarationsXMLValidatorResources.EDelaracjeValidator_Data);
                enumerationNamesSlownikTypowDanych.Add("tdataczas", EDeclarationsXMLValidatorResources.EDelaracjeValidator_DataIGodzina);
                enumerationNamesSlownikTypowDanych.Add("trok", EDeclarationsXMLValidatorResources.EDelaracjeValidator_Rok);
                enumerationNamesSlownikTypowDanych.Add("tmiesiac", EDeclarationsXMLValidatorResources.EDelaracjeValidator_Miesiac);
                enumerationNamesSlownikTypowDanych.Add("tkwartal", EDeclarationsXMLValidatorResources.EDelaracjeValidator_Kwartal);
                enumerationNamesSlownikTypowDanych.Add("tadresemail", EDeclarationsXMLValidatorResources.EDelaracjeValidator_AdresEmail);
                enumerationNamesSlownikTypowDanych.Add("tnrnip", EDeclarationsXMLValidatorResources.EDelaracjeValidator_NIP);
                enumerationNamesSlownikTypowDanych.Add("tnrpesel", EDeclarationsXMLValidatorResources.EDelaracjeValidator_PESEL);
                enumerationNamesSlownikTypowDanych.Add("tnrregon", EDeclarationsXMLValidatorResources.EDelaracjeValidator_REGON);
                enumerationNamesSlownikTypowDanych.Add("tnrakc", EDeclarationsXMLValidatorResources.EDelaracjeValidator_NrAkcyzowy);
                enumerationNamesSlownikTypowDanych.Add("tnrkrs", EDeclarationsXMLValidatorResources.EDelaracjeValidator_KRS);
                enumerationNamesSlownikTypowDanych.Add("tnridentyfikacjipodatkowej", EDeclarationsXMLValidatorResources.EDelaracjeValidator_NumerIdentyfikacjiPodatkowej);
                enumerationNamesSlownikTypowDanych.Add("tnrdokumentustwierdzajacegotozsamosc", EDeclarationsXMLValidatorResources.EDelaracjeValidator_NrDokTozsamosci);
                enumerationNamesSlownikTypowDanych.Add("timie", EDeclarationsXMLValidatorResources.EDelaracjeValidator_Imie);
                enumerationNamesSlownikTypowDanych.Add("tmiejscowosc", EDeclarationsXMLValidatorResources.EDelaracjeValidator_Miejscowosc);
                enumerationNamesSlownikTypowDanych.Add("tnazwisko", EDeclarationsXMLValidatorResources.EDelaracjeValidator_Nazwisko);
                enumerationNamesSlownikTypowDanych.Add("tjednadmin", EDeclarationsXMLValidatorResources.EDelaracjeValidator_NazwaWojewodztwaPowiatuGminy);
                enumerationNamesSlownikTypowDanych.Add("tulica", EDeclarationsXMLValidatorResources.EDelaracjeValidator_Ulica);
                enumerationNamesSlownikTypowDanych.Add("tnrbudynku", EDeclarationsXMLValidatorResources.EDelaracjeValidator_NrBudynku);
                enumerationNamesSlownikTypowDanych.Add("tnrlokalu", EDeclarationsXMLValidatorResources.EDelaracjeValidator_NrLokalu);
                enumerationNamesSlownikTypowDanych.Add("tkodpocztowy", EDeclarationsXMLValidatorResources.EDelaracjeValidator_KodPocztowy);
                enumerationNamesSlownikTypowDanych.Add("tkodkrajuurodzenia", EDeclarationsXMLValidatorResources.EDelaracjeValidator_KodKraju);
                enumerationNamesSlownikTypowDanych.Add("tkodkrajuwydania", EDeclarationsXMLValidatorResources.EDelaracjeValidator_KodKraju);
                enumerationNamesSlownikTypowDanych.Add("tcelzlozenia", EDeclarationsXMLValidatorResources.EDelaracjeValidator_CelZlozenia);
                enumerationNamesSlownikTypowDanych.Add("tnrdokumentu", EDeclarationsXMLValidatorResources.EDelaracjeValidator_NrDokumentu);
                enumerationNamesSlownikTypowDanych.Add("twybor1", EDeclarationsXMLValidatorResources.EDelaracjeValidator_PoleWyboru);
                enumerationNamesSlownikTypowDanych.Add("twybor1_2", EDeclarationsXMLValidatorResources.EDelaracjeValidator_PoleWyboru);
                enumerationNamesSlownikTypowDanych.Add("twybor1_3", EDeclarationsXMLValidatorResources.EDelaracjeValidator_PoleWyboru);
                enumerationNamesSlownikTypowDanych.Add("t_identyfikatorubezpraporty_11", EDeclarationsXMLValidatorResources.EDelaracjeValidator_PESEL);
            }

            /// <summary>
            /// Builds reader settings from the location hint on the root element. The attributes
            /// are tried in order: xsi:schemaLocation, then a plain schemaLocation, then
            /// xsi:noNamespaceSchemaLocation. If none is present, the method throws.
            /// </summary>
            public XmlReaderSettings CreateSettings(string xmlString)
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.CloseInput = true;

                // ustawienie przestrzeni nazw i schemy wzgledem dodatkowych wskazan w dokumencie
                XmlDocument document = new XmlDocument();
                // With the resolver set to null, loading the document for its attributes does not
                // resolve external resources; only Schemas.Add below fetches the schema.
                document.XmlResolver = null;
                document.LoadXml(xmlString);

                XmlAttribute attributeSchemaLocation = document.DocumentElement.Attributes["xsi:schemaLocation"];
                if (attributeSchemaLocation == null)
                    attributeSchemaLocation = document.DocumentElement.Attributes["schemaLocation"];

                if (attributeSchemaLocation == null)
                    attributeSchemaLocation = document.DocumentElement.Attributes["xsi:noNamespaceSchemaLocation"];

                if (attributeSchemaLocation == null)
                    throw new ApplicationException("Brak informacji o schemie e-Deklaracji.");

                // Splits on single spaces. For example, "A B" yields two tokens, so B is added as
                // the schema location for namespace A. A single token "B" is added as a
                // no-namespace schema. Any other count, including three or more tokens, uses only
                // the first token with an empty namespace.
                string[] attributeSchemaLocationValue = attributeSchemaLocation.Value.Split(' ');

                try
                {
                    // Schemas.Add with a location loads and compiles the schema, so download,
                    // parse and compile failures all surface in the catch blocks below.
                    if (attributeSchemaLocationValue.Length == 2)
                        settings.Schemas.Add(attributeSchemaLocationValue[0], attributeSchemaLocationValue[1]);
                    else
                        settings.Schemas.Add("", attributeSchemaLocationValue[0]);
                }
                catch (XmlException)
                {
                    // A schema that is not well-formed XML is reported with the fallback schema
                    // message.
                    throw new ApplicationException(SchemaEPlatformaPogramistowMBezpiecznik);
                }
                catch (WebException ex)
                {
                    /// gdy odpowiedź z serwera zawiera 404, EPUP ma sobie radzić
                    if (ex.Response != null && ex.Response is HttpWebResponse)
                    {
                        /// obsługa błędów 404 i 403 (odpowiadających tak samo w przypadku braku schematu w repozytorium ePlatforma)
                        if (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.NotFound || ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Forbidden)
                            throw new ApplicationException(SchemaEPlatformaPogramistowMBezpiecznik);
                    }
                    // Other web failures, such as timeouts or other HTTP statuses, are wrapped
                    // with both the fallback text and the original message through the
                    // server-error format resource.
                    throw new ApplicationException(string.Format(EDeclarationsXMLValidatorResources.EDelaracjeValidator_BladPodczasPobieraniaDanychZSerwera, SchemaEPlatformaPogramistowMBezpiecznik, ex.Message));
                }
                catch (Exception ex)
                {
                    // Any remaining failure, such as a schema compile error, keeps the original
                    // message in parentheses after the fallback text.
                    throw new ApplicationException(SchemaEPlatformaPogramistowMBezpiecznik + " (" + ex.Message + ")");
                }

                // ProcessSchemaLocation lets the reader also follow location hints inside the
                // instance. ReportValidationWarnings sends warnings to the handler, which then
                // ignores them because it acts only on errors.
                settings.ValidationFlags = XmlSchemaValidationFlags.ProcessIdentityConstraints | XmlSchemaValidationFlags.ProcessInlineSchema | XmlSchemaValidationFlags.ProcessSchemaLocation | XmlSchemaValidationFlags.ReportValidationWarnings;
                settings.ValidationType = ValidationType.Schema;
                return settings;
            }

            /// <summary>
            /// Compiles the caller's XSD text under the root element's default namespace. The node
            /// parameter is the XML document and is parsed only to read that namespace.
            /// </summary>
            private XmlReaderSettings CreateSettingsFromXsd(string node, string xsd)
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.CloseInput = true;

                // namespace z dokumnetu
                string documentNamespace = string.Empty;

                // pobranie namespace i zdefiniowanie schematu
                XmlDocument document = new XmlDocument();
                // The document is loaded only to read the root's xmlns value, without resolving
                // external resources.
                document.XmlResolver = null;
                document.LoadXml(node);

                XmlAttribute documentAttribute = document.DocumentElement.Attributes["xmlns"];
                // A missing or empty xmlns leaves documentNamespace as "", so the XSD is added as
                // a no-namespace schema.
                if (documentAttribute != null && !string.IsNullOrEmpty(documentAttribute.Value))
                    documentNamespace = documentAttribute.Value;
                try
                {
                    // An XSD that is not well-formed throws XmlException here, which is turned
                    // into the schema-creation error message.
                    XmlReader xsdReader = XmlReader.Create(new StringReader(xsd));
                    settings.Schemas.Add(documentNamespace, xsdReader);
                }
                catch (XmlException)
                {
                    throw new ApplicationException(EDeclarationsXMLValidatorResources.EDelaracjeValidator_BladPodczasTworzeniaSchemyXsd);
                }

                // Same validation flags and type as CreateSettings, so both paths report errors
                // the same way.
                settings.ValidationFlags = XmlSchemaValidationFlags.ProcessIdentityConstraints | XmlSchemaValidationFlags.ProcessInlineSchema | XmlSchemaValidationFlags.ProcessSchemaLocation | XmlSchemaValidationFlags.ReportValidationWarnings;
                settings.ValidationType = ValidationType.Schema;
                return settings;
            }

            /// <summary>
            /// Walks the finished tree from the root using NextNode until it returns null, and
            /// builds one message per erroneous node. The xmlFile argument is needed only by the
            /// ZUS branch of BuildErrorMessage, which reloads the document.
            /// </summary>
            private string CollectValidationErrors(string xmlFile)
            {
                // The traversal starts from the root, because after reading CurrentNode may be
                // left anywhere.
                validationTree.CurrentNode = validationTree.Root;
                TreeNode currentNode = validationTree.CurrentNode;
                List<string> errorNodePath = new List<string>();
                List<string> errorMessages = new List<string>();

                while (currentNode != null)
                {
                    // A path already reported is skipped, so nodes sharing the same PathWithCount
                    // yield a single message.
                    if (currentNode.IsError && !errorNodePath.Contains(currentNode.PathWithCount))
                    {
                        errorNodePath.Add(currentNode.PathWithCount);
                        errorMessages.Add(BuildErrorMessage(currentNode, xmlFile));
                    }
                    currentNode = validationTree.NextNode();
                }

                // Messages are joined with the platform newline; when no node has an error the
                // result is an empty string.
                return string.Join(System.Environment.NewLine, errorMessages);
            }

            /// <summary>
            /// Chooses one of three message shapes by the node's '/'-separated PathWithCount:
            /// attachment context when the second fragment is "zalaczniki", employee context for
            /// the ZUS III/A sections, and a plain message otherwise.
            /// </summary>
            private string BuildErrorMessage(TreeNode node, string xmlFile)
            {
                string[] pathFragment = node.PathWithCount.Split('/');

                #region Obsługa załączników

                // Matches paths of at least three fragments whose second fragment is "zalaczniki",
                // compared without regard to case.
                if (pathFragment.Length > 2 && pathFragment[1].ToLower() == "zalaczniki")
                {
                    string fragmentLocalPath;
                    string fragmentNumber;
                    string fragmentDescription = "";
                    // lastPath starts as the first fragment, so on the first pass the first
                    // fragment is compared with itself. After that, each fragment is examined when
                    // the fragment before it is "zalaczniki".
                    string lastPath = pathFragment[0];
                    foreach (string path in pathFragment)
                    {
                        if (lastPath.ToLower() == "zalaczniki")
                        {
                            // For example, "Zalacznik_ABC[2]" splits into "Zalacznik_ABC" and "2",
                            // and GetAttachmentName then strips the prefix to "ABC".
                            SplitAttachmentFragment(path, out fragmentLocalPath, out fragmentNumber);
                            string part = GetAttachmentName(fragmentLocalPath);

                            if (!string.IsNullOrEmpty(fragmentNumber))
                                part += " " + EDeclarationsXMLValidatorResources.EDeklaracjeValidator_NR + " " + fragmentNumber;

                            // With nested attachments, each deeper attachment is put in front of
                            // the earlier text, joined by the attachment-to-attachment resource.
                            // For a path like
                            // Root/Zalaczniki/Zalacznik_A[1]/Zalaczniki/Zalacznik_B/P_5 this gives
                            // "B" + that resource + "A" + number text + "1".
                            if (fragmentDescription.Length == 0)
                                fragmentDescription = part;
                            else
                                fragmentDescription = part + " " + EDeclarationsXMLValidatorResources.EdeklaracjeValidator_ZalacznikDoZalacznika + " " + fragmentDescription;
                        }
                        lastPath = path;
                    }
                    // The attachment description is passed as the attachment argument, with a
                    // leading space and the "in attachment" resource, and no employee info.
                    return FormatErrorMessage(node.FieldValue, node.FieldType, GetFieldName(node.LocalFieldName), node.Restrictions, " " + EDeclarationsXMLValidatorResources.EDeklaracjeValidator_WZalaczniku + " " + fragmentDescription, "");
                }

                #endregion Obsługa załączników

                #region Obsługa ZUS-owca

                // Matches paths whose third fragment contains "III" and whose fourth is exactly
                // "A" (case-sensitive); the three ZUS form names are checked next.
                if (pathFragment.Length > 3 && pathFragment[2].Contains("III") && pathFragment[3] == "A")
                {
                    if (pathFragment[1] == "ZUSRCA" || pathFragment[1] == "ZUSRSA" || pathFragment[1] == "ZUSRPA")
                    {
                        // The whole document is reparsed, without external resolution, so the
                        // employee element can be found by XPath.
                        XmlDocument document = new XmlDocument();
                        document.XmlResolver = null;
                        document.LoadXml(xmlFile);

                        XmlNamespaceManager nameManager = null;

                        // A default namespace cannot be addressed in XPath without a prefix, so
                        // when the root has xmlns it is bound to the prefix "ns" and put in front
                        // of every step.
                        string mainNamespace = "ns";
                        string nameSpace = string.Empty;
                        if (document.DocumentElement.Attributes != null)
                        {
                            XmlAttribute documentAttribute = document.DocumentElement.Attributes["xmlns"];
                            if (documentAttribute != null)
                            {
                                nameManager = new XmlNamespaceManager(document.NameTable);
                                nameManager.AddNamespace(mainNamespace, documentAttribute.Value);
                                nameSpace = mainNamespace + ":";
                            }
                        }
                        // Builds the XPath from the first four fragments, for example
                        // "ns:Root/ns:ZUSRCA/ns:III/ns:A". Any positional suffix carried by a
                        // fragment is kept as written, so it acts as an XPath predicate.
                        string getEmployeePath = nameSpace + string.Join("/", pathFragment, 0, 4).Replace("/", "/" + nameSpace);

                        // The first match is taken as the employee element; the reason for the
                        // error is unrelated to which field of that employee failed.
                        XmlElement zusNode = document.SelectNodes(getEmployeePath, nameManager)[0] as XmlElement;
                        // The employee label is the inner text of the first p2 element and the
                        // first p1 element below it, joined by a space.
                        string zusInfo = zusNode.GetElementsByTagName("p2")[0].InnerText + " " + zusNode.GetElementsByTagName("p1")[0].InnerText;
                        // The form name is put in front of the field name, for example "ZUSRCA -
                        // 12".
                        return FormatErrorMessage(node.FieldValue, node.FieldType, pathFragment[1] + " - " + GetFieldName(node.LocalFieldName), node.Restrictions, "", zusInfo);
                    }
                }

                #endregion Obsługa ZUS-owca

                // Default shape: just the field value, the field name and the restrictions, with
                // no attachment or employee context.
                return FormatErrorMessage(node.FieldValue, node.FieldType, GetFieldName(node.LocalFieldName), node.Restrictions, "", "");
            }

            /// <summary>
            /// Builds the final text: a missing-value or invalid-value sentence, optionally
            /// prefixed with employee info, then either text-length hints or a parenthesised type
            /// description and facet list. Every returned string ends with a space, so messages
            /// joined by the caller read as sentences.
            /// </summary>
            private string FormatErrorMessage(string fieldvalue, string type, string name, FieldRestrictions restrictions, string attachment, string ZUSInfo)
            {
                string output;

                if (string.IsNullOrEmpty(fieldvalue))
                {
                    // An empty value is reported as an unfilled field, so no value is shown.
                    output = string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_NieuzupelnionePole, name, attachment);
                }
                else
                {
                    output = string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_NiepoprawaWartoscWPolu, fieldvalue, name, attachment);
                }

                if (!string.IsNullOrEmpty(ZUSInfo))
                    output = string.Format(EDeclarationsXMLValidatorResources.EDelaracjeValidator_Pracownik, ZUSInfo) + " - " + output;

                // The description is looked up here, but the text types below return before it is
                // used.
                string additionalInfo = GetTypeDescription(type);

                if (!string.IsNullOrEmpty(type))
                {
                    // For character types only one length hint is added, checked in this order:
                    // MaxLength, Length, MinLength. The first one violated by the value wins, and
                    // the type description and facet list are left out.
                    if (type.ToLower() == "tznakowy" || type.ToLower() == "ttekstowy" || type.ToLower() == "token")
                    {
                        int length;

                        // For example, MaxLength "35" and a 40-character value return the
                        // maximum-length hint with 35. A non-numeric facet text fails TryParse and
                        // that check is skipped.
                        if (!string.IsNullOrEmpty(restrictions?.MaxLength) && int.TryParse(restrictions.MaxLength, out length))
                        {
                            if (fieldvalue.Length > length)
                                return output + " " + string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_MaksymalnaDlugoscTekstu, restrictions.MaxLength) + " ";
                        }

                        if (!string.IsNullOrEmpty(restrictions?.Length) && int.TryParse(restrictions.Length, out length))
                        {
                            if (fieldvalue.Length != length)
                                return output + " " + string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_WymagadaDlugoscTekstu, restrictions.Length) + " ";
                        }

                        if (!string.IsNullOrEmpty(restrictions?.MinLength) && int.TryParse(restrictions.MinLength, out length))
                        {
                            // A minimum is reported only when it exceeds 1. With MinLength "1", a
                            // too-short value gets no hint and falls through to the plain message.
                            if (fieldvalue.Length < length && length > 1)
                                return output + " " + string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_MinimalnaDlugoscTekstu, restrictions.MinLength) + " ";
                        }

                        return output + " ";
                    }
                }

                // Non-text types get the type description, the facet list, or both in one
                // parenthesis, for example "(description: limit1, limit2)".
                string constraints = FormatRestrictions(restrictions);

                if (!string.IsNullOrEmpty(additionalInfo) && !string.IsNullOrEmpty(constraints))
                    output = output + " (" + additionalInfo + ": " + constraints + ")";
                else if (!string.IsNullOrEmpty(additionalInfo))
                    output = output + " (" + additionalInfo + ")";
                else if (!string.IsNullOrEmpty(constraints))
                    output = output + " (" + constraints + ")";

                output += " ";

                return output;
            }

            /// <summary>
            /// Returns the dictionary description for a known type, matched case-insensitively. An
            /// unknown type name is returned as is, and a null or empty type gives "".
            /// </summary>
            private string GetTypeDescription(string fieldType)
            {
                if (string.IsNullOrEmpty(fieldType))
                    return "";

                if (enumerationNamesSlownikTypowDanych.ContainsKey(fieldType.ToLower()))
                    return enumerationNamesSlownikTypowDanych[fieldType.ToLower()];
                else
                    return fieldType;
            }

            /// <summary>
            /// Lists every facet that was captured, each through its own resource format, joined
            /// with ", "; a null restrictions object gives "".
            /// </summary>
            private string FormatRestrictions(FieldRestrictions restrictions)
            {
                if (restrictions == null)
                    return "";

                List<string> result = new List<string>();

                if (!string.IsNullOrEmpty(restrictions.MinInclusive))
                    result.Add(string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_WartoscMusiBycWiekszaLubRowna, restrictions.MinInclusive));

                if (!string.IsNullOrEmpty(restrictions.MaxInclusive))
                    result.Add(string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_WartoscMusiBycMniejszaLubRowna, restrictions.MaxInclusive));

                if (!string.IsNullOrEmpty(restrictions.MinExclusive))
                    result.Add(string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_WartoscMusiBycWiekszaNiz, restrictions.MinExclusive));

                if (!string.IsNullOrEmpty(restrictions.MaxExclusive))
                    result.Add(string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_WartoscMusiBycMniejszaNiz, restrictions.MaxExclusive));

                if (!string.IsNullOrEmpty(restrictions.Length))
                    result.Add(string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_DlugoscMusiWynoscic, restrictions.Length));

                if (!string.IsNullOrEmpty(restrictions.MinLength))
                    result.Add(string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_MinimalnaDlugosc, restrictions.MinLength));

                if (!string.IsNullOrEmpty(restrictions.MaxLength))
                    result.Add(string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_MaksymalnaDlugosc, restrictions.MaxLength));

                if (!string.IsNullOrEmpty(restrictions.TotalDigits))
                    result.Add(string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_IloscCyfr, restrictions.TotalDigits));

                if (!string.IsNullOrEmpty(restrictions.FractionDigits))
                    result.Add(string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_IloscCyfrPoPrzecinku, restrictions.FractionDigits));

                if (!string.IsNullOrEmpty(restrictions.EnumerationValues))
                    result.Add(string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_DokuszczalneWartosci, restrictions.EnumerationValues));

                return string.Join(", ", result);
            }

            /// <summary>
            /// Turns a numeric field id into the bare number. For example, "P_12" becomes "12".
            /// "P_ABC" and names of two characters or fewer are returned unchanged.
            /// </summary>
            private string GetFieldName(string fragment)
            {
                string tmp = fragment.ToLower();
                if (tmp.Length > 2)
                {
                    if (tmp.Substring(0, 2) == "p_")
                    {
                        string name = tmp.Substring(2);
                        int num;
                        if (int.TryParse(name, out num))
                            return name;
                    }
                }
                return fragment;
            }

            /// <summary>
            /// Strips a leading "zalacznik_" in any letter case and keeps the original casing of
            /// the rest. For example, "Zalacznik_ABC" gives "ABC", while a name of exactly ten
            /// characters is returned unchanged.
            /// </summary>
            private string GetAttachmentName(string fragment)
            {
                string tmp = fragment.ToLower();
                if (tmp.Length > 10)
                {
                    if (tmp.Substring(0, 10) == "zalacznik_")
                        return fragment.Substring(10);
                }
                return fragment;
            }

            /// <summary>
            /// Splits "name[n]" into the name and n. Without both brackets the whole fragment is
            /// the id and the number is "".
            /// </summary>
            private void SplitAttachmentFragment(string fragment, out string attachmentItemId, out string attachmentIdNo)
            {
                attachmentItemId = fragment;
                attachmentIdNo = "";
                if (fragment.Contains('[') && fragment.Contains(']'))
                {
                    // For example, "Zalacznik_ABC[2]": idx is 13, so the id is "Zalacznik_ABC" and
                    // the remainder "2]" is trimmed of its last character to "2". A remainder of
                    // one character such as "]" is left as it is.
                    int idx = fragment.IndexOf('[');
                    attachmentItemId = fragment.Substring(0, idx);
                    attachmentIdNo = fragment.Substring(idx + 1);
                    if (attachmentIdNo.Length > 1)
                        attachmentIdNo = attachmentIdNo.Substring(0, attachmentIdNo.Length - 1);
                }
            }

            /// <summary>
            /// Called from inside XmlReader.Read for each validation event. Only errors are
            /// recorded; warnings pass through without effect. It gathers the field's
            /// documentation, type name and facet restrictions from the reader's SchemaInfo, then
            /// marks the tree's current node.
            /// </summary>
            private void XmlValidationEventHandler(object sender, ValidationEventArgs args)
            {
                // rozpoznawanie błędów walidacji
                if (args.Severity == XmlSeverityType.Error)
                {
                    XmlReader val = (XmlReader)sender;
                    string fieldDescription = "";
                    string fieldType = "";
                    FieldRestrictions fieldRestrictions = null;

                    // A known schema element means the value or content of an expected element
                    // failed. A missing one usually means the element itself was not expected at
                    // that place, which is handled in the else branch.
                    if (val.SchemaInfo.SchemaElement != null)
                    {
                        if (val.SchemaInfo.SchemaElement.ElementSchemaType.Annotation != null)
                            fieldDescription = (val.SchemaInfo.SchemaElement.ElementSchemaType.Annotation.Items[0] as XmlSchemaDocumentation).Markup[0].InnerText;

                        try
                        {
                            // The type name comes from the validated type. If that is empty, the
                            // element's declared base type name is used, and then the datatype's
                            // TypeCode name. Any exception along the way leaves whatever was found
                            // so far.
                            fieldType = val.SchemaInfo.SchemaType.Name;
                            if (val.SchemaInfo.SchemaElement.SchemaType != null)
                            {
                                if (val.SchemaInfo.SchemaElement.SchemaType.BaseXmlSchemaType != null && string.IsNullOrEmpty(fieldType))
                                    fieldType = val.SchemaInfo.SchemaElement.SchemaType.BaseXmlSchemaType.Name;

                                if (string.IsNullOrEmpty(fieldType))
                                    fieldType = val.SchemaInfo.SchemaElement.SchemaType.Datatype.TypeCode.ToString();
                            }
                        }
                        catch { }

                        // Facet values are read by reflection, from the non-public Restriction
                        // property of XmlSchemaDatatype and then its non-public fields. The names
                        // used here must match the System.Xml internals present at run time.
                        var datatype = val.SchemaInfo.SchemaElement.ElementSchemaType?.Datatype;
                        if (datatype != null)
                        {
                            // Pobranie obiektu Restriction z obiektu XmlSchemaDatatype
                            var restrictionMemberInfo = typeof(XmlSchemaDatatype).GetProperty("Restriction", BindingFlags.NonPublic | BindingFlags.Instance);
                            if (restrictionMemberInfo != null)
                            {
                                var restriction = restrictionMemberInfo.GetValue(datatype);
                                if (restriction != null)
                                {
                                    string dateformat = "";
                                    // Date facets for tdata and trok are formatted as a full date
                                    // or a year, so limits read like the values the user types.
                                    if (fieldType.ToLower() == "tdata")
                                        dateformat = "yyyy-MM-dd";
                                    if (fieldType.ToLower() == "trok")
                                        dateformat = "yyyy";

                                    fieldRestrictions = new FieldRestrictions();

                                    var enumeration = restriction.GetType().GetField("Enumeration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(restriction);
                                    var fixedFlags = restriction.GetType().GetField("FixedFlags", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(restriction);
                                    var facetFlags = restriction.GetType().GetField("Flags", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(restriction);
                                    var fractionDigits = restriction.GetType().GetField("FractionDigits", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(restriction);
                                    var length = restriction.GetType().GetField("Length", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(restriction);
                                    var maxExclusive = restriction.GetType().GetField("MaxExclusive", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(restriction);
                                    var maxInclusive = restriction.GetType().GetField("MaxInclusive", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(restriction);
                                    var maxLength = restriction.GetType().GetField("MaxLength", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(restriction);
                                    var minExclusive = restriction.GetType().GetField("MinExclusive", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(restriction);
                                    var minInclusive = restriction.GetType().GetField("MinInclusive", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(restriction);
                                    var minLength = restriction.GetType().GetField("MinLength", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(restriction);
                                    var totalDigits = restriction.GetType().GetField("TotalDigits", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(restriction);

                                    // The Flags value prints as comma-separated facet names, for
                                    // example "MaxLength, Pattern". After lower-casing, splitting
                                    // and trimming, each name is matched against the cases below,
                                    // and names without a case, such as pattern, are ignored.
                                    foreach (string restrictionName1 in facetFlags.ToString().ToLower().Split(','))
                                    {
                                        string restrictionName = restrictionName1.Trim();
                                        switch (restrictionName)
                                        {
                                            case "maxexclusive":
                                                fieldRestrictions.MaxExclusive = FormatRestrictionValue(maxExclusive, dateformat);
                                                break;
                                            case "maxinclusive":
                                                fieldRestrictions.MaxInclusive = FormatRestrictionValue(maxInclusive, dateformat);
                                                break;
                                            case "maxlength":
                                                fieldRestrictions.MaxLength = maxLength.ToString();
                                                break;
                                            case "minexclusive":
                                                fieldRestrictions.MinExclusive = FormatRestrictionValue(minExclusive, dateformat);
                                                break;
                                            case "mininclusive":
                                                fieldRestrictions.MinInclusive = FormatRestrictionValue(minInclusive, dateformat);
                                                break;
                                            case "minlength":
                                                fieldRestrictions.MinLength = minLength.ToString();
                                                break;
                                            case "totaldigits":
                                                fieldRestrictions.TotalDigits = totalDigits.ToString();
                                                break;
                                            case "fractiondigits":
                                                fieldRestrictions.FractionDigits = fractionDigits.ToString();
                                                break;
                                            case "length":
                                                fieldRestrictions.Length = length.ToString();
                                                break;
                                            case "enumeration":
                                                // Enumeration values are rendered as "[1, 2, 3]"; a
                                                // missing or empty list leaves EnumerationValues as
                                                // "".
                                                System.Collections.IEnumerable enumerable = enumeration as System.Collections.IEnumerable;

                                                // Generowanie komunikatu
                                                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                                                if (enumerable != null)
                                                {
                                                    sb.Append("[");

                                                    // Sprawdzenie, czy jest tylko jeden element w enumeratorze, by nie dodawać przecinków.                                                   
                                                    bool isFirstElement = true;
                                                    foreach (var item in enumerable)
                                                    {
                                                        if (!isFirstElement)
                                                            sb.Append(", "); // Dodawanie przecinka tylko, gdy jest więcej niż jeden element

                                                        sb.Append(item.ToString());

                                                        isFirstElement = false;
                                                    }

                                                    // usunięcie pustego gdy enumerator był pusty
                                                    if (isFirstElement == true)
                                                        sb.Clear();
                                                    else
                                                        sb.Append("]");
                                                }

                                                fieldRestrictions.EnumerationValues = sb.ToString();
                                                break;
                                        }
                                    }

                                    // For tkodgminy, the allowed-value list is dropped so the
                                    // message shows only the type description.
                                    if (fieldType.ToLower() == "tkodgminy")
                                        fieldRestrictions.EnumerationValues = "";
                                }
                            }
                        }
                    }
                    else
                    {
                        string element = "";

                        try
                        {
                            // Without a schema element, the expected element name is taken by
                            // reflection from the event's non-public exception and its resource
                            // key and arguments.
                            XmlSchemaValidationException ex = args.GetType().GetField("ex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(args) as XmlSchemaValidationException;

                            if (ex != null)
                            {
                                string[] args1 = typeof(XmlSchemaException).GetField("args", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ex) as string[];
                                string res = typeof(XmlSchemaException).GetField("res", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ex) as string;

                                if (!string.IsNullOrEmpty(res))
                                {
                                    if (args1 != null)
                                    {
                                        if (args1.Length == 3)
                                        {
                                            // Only the "sch_invalidelementcontentexpecting"
                                            // resource key with exactly three arguments is used,
                                            // and its third argument is read as the expected
                                            // element list. Any other case leaves element as "".
                                            if (res.ToLower() == "sch_invalidelementcontentexpecting")
                                                element = args1[2];
                                        }
                                    }
                                }
                            }
                        }
                        catch { }

                        // The error is recorded on the current node, which is the parent whose
                        // content was invalid. The message names the unexpected element and what
                        // was expected, and no value, type or restrictions are given.
                        validationTree.CurrentNode.Error(element, element, "", "", "", null, string.Format(EDeclarationsXMLValidatorResources.EDeklaracjeValidator_ElementWNieprawidlowymMiejscu, val.LocalName, element));
                        return;
                    }

                    // The recorded value is lastXmlText, the text read just before this Read call;
                    // args.Message keeps the raw validator text alongside the built details.
                    validationTree.CurrentNode.Error(val.LocalName, val.Name, fieldDescription, lastXmlText, fieldType, fieldRestrictions, args.Message);
                }
            }

            /// <summary>
            /// Formats a facet value. A DateTime with a non-empty format uses that format; for
            /// example, a trok limit prints as its four-digit year. Anything else uses ToString(),
            /// and null stays null so the facet is left out of FormatRestrictions.
            /// </summary>
            private string FormatRestrictionValue(object obj, string format)
            {
                try
                {
                    if (!string.IsNullOrEmpty(format))
                    {
                        if (obj != null && obj is DateTime)
                        {
                            DateTime dt = (DateTime)obj;
                            return dt.ToString(format);
                        }
                    }
                }
                catch { }

                if (obj == null)
                    return null;

                return obj.ToString();
            }

            #endregion EDeclarationsXMLValidator: Metody prywatne
        }
    }
}
