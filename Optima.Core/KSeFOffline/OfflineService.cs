using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using KSeFClientProvider;
using KSeFConnector.Entity.Faktura;
using Optima.Core.KSeF.Exports.Dto;
using Optima.Core.KSeF.Exports.Mappers;
using Optima.Core.KSeF.Offline;
using Optima.Results;

namespace KSeFOffline;

/// <summary>
/// Verification links of an invoice issued offline: the invoice XML (the copy already kept, else
/// mapped from the database now) gets its invoice link (QR code I) and certificate link (QR code
/// II); both are saved with the XML copy that is later sent as it is.
/// </summary>
internal class OfflineService : IKSeFOfflineService
{
    private readonly IClientProvider _clientProvider;
    private readonly IKSeFDbInvoiceHandler _dbInvoiceHandler;
    private readonly IKSeFCertificateUrlGenerator _certificateUrlGenerator;

    public OfflineService(IClientProvider clientProvider, IKSeFDbInvoiceHandler dbInvoiceHandler, IKSeFCertificateUrlGenerator certificateUrlGenerator)
    {
        _clientProvider = clientProvider;
        _dbInvoiceHandler = dbInvoiceHandler;
        _certificateUrlGenerator = certificateUrlGenerator;
    }

    public async Task<Result> UpdateInvoiceVerificationUrl(int invoiceId)
    {
        try
        {
            var holder = await _clientProvider.GetClient();
            var xml = await _dbInvoiceHandler.GetInvoiceXml(invoiceId);
            // Null or empty stored XML counts as absent, and the invoice is mapped from the
            // database instead.
            if (xml is not { Length: > 0 })
            {
                // Written as UTF-8 without a byte order mark. These exact bytes are hashed and
                // saved, so they must not be re-serialized later.
                xml = Serialize(await _dbInvoiceHandler.MapKsefInvoice(new DbInvoiceDto(invoiceId)));
            }

            var invoice = Deserialize(xml);
            // Both links are computed from the same xml bytes that are saved below.
            var invoiceUrl = holder.Client().BuildInvoiceVerificationUrl(invoice.Podmiot1.DaneIdentyfikacyjne.NIP, IssueDate(invoice), Hash(xml));
            var certificateUrl = await _certificateUrlGenerator.BuildCertificateUrl(xml, holder.Client(), holder.Configuration());

            // The XML copy is saved together with the links. A freshly mapped copy then becomes
            // the one that is sent, and its hash stays valid.
            await _dbInvoiceHandler.SaveVerificationUrls(invoiceId, certificateUrl, invoiceUrl, xml);
            return Result.Ok();
        }
        catch (Exception ex)
        {
            // Every failure, including a missing certificate or an unknown invoice type, comes
            // back as a failed Result holding only the message.
            return Result.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Only FA2 and FA3 invoice entities carry an issue date here; any other type throws.
    /// </summary>
    private static DateTime IssueDate(IFaktura invoice) => invoice switch
    {
        KSeFConnector.Entity.Faktura.FA3.Faktura fa3 => fa3.Fa.DataWystawienia,
        KSeFConnector.Entity.Faktura.FA2.Faktura fa2 => fa2.Fa.DataWystawienia,
        _ => throw new NotSupportedException("Unsupported invoice entity type: " + invoice.GetType().FullName)
    };

    private static byte[] Serialize(IFaktura invoice)
    {
        using (var stream = new MemoryStream())
        {
            // The writer is disposed, and so flushed, before ToArray. leaveOpen keeps the stream
            // for that call.
            using (var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
                {
                    new XmlSerializer(invoice.GetType()).Serialize(writer, invoice);
                }
            return stream.ToArray();
        }
    }

    private static IFaktura Deserialize(byte[] xml)
    {
        // FA2 is chosen when its namespace appears anywhere in the text; anything else is read as
        // FA3.
        var type = Encoding.UTF8.GetString(xml).Contains(KSeFConnector.Entity.Faktura.FA2.Faktura.Namespace)
            ? typeof(KSeFConnector.Entity.Faktura.FA2.Faktura)
            : typeof(KSeFConnector.Entity.Faktura.FA3.Faktura);
        return (IFaktura)new XmlSerializer(type).Deserialize(new MemoryStream(xml));
    }

    private static string Hash(byte[] content)
    {
        using (var sha = SHA256.Create())
        {
            return Convert.ToBase64String(sha.ComputeHash(content));
        }
    }
}
