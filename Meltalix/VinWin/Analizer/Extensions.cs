/*
 * Two helpers: a check over an array of addresses that stops at the first failing one, and a
 * mapping from TypSchematuWindyk to DokumentTyp.
 */
using Common.Enums;
using Common.Functions.Validators;
using System;

namespace VinWin.Analizer
{
    public static class Extensions
    {
        public static bool ValidateEmails(string[] emails, out string badEmail)
        {
            foreach (var e in emails)
            {
                if (!EmailValidator.IsValidate(e))
                {
                    // Returns at the first failure, so later entries are not checked; an empty
                    // array passes.
                    badEmail = e;
                    return false;
                }
            }
            badEmail = "";
            return true;
        }

        public static DokumentTyp GetDokumentTyp(this TypSchematuWindyk typ)
        {
            switch (typ)
            {
                case TypSchematuWindyk.Wezwanie: return DokumentTyp.Faktura;
                case TypSchematuWindyk.Not: return DokumentTyp.NotaObciazeniowa;
            }
            // Any value other than Wezwanie or Not ends here.
            throw new Exception("Nieobsługiwany typ dokumentu");
        }
    }
}
