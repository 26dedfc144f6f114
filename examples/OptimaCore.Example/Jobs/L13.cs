using System;
using System.IO;
using System.Threading.Tasks;
using Optima.Utils.EDeclarationsXMLValidator;

namespace OptimaCore.Example.Jobs
{
    /// <summary>L13 e-declaration XML validator: checks a declaration's XML against its schema (XSD), offline.</summary>
    public static class L13
    {
        public static Task<int> Run(IServiceProvider services, string[] args)
        {
            if (args.Length != 2)
            {
                return Task.FromResult(Output.Usage("L13 samples/L13.xml samples/L13.xsd"));
            }

            IEDeclarationsXMLValidator validator = new EDeclarationsXMLValidator();
            // Both files are read whole as text. An empty or null error string means the XML meets
            // the schema.
            var errors = validator.ValidateOffline(File.ReadAllText(args[0]), File.ReadAllText(args[1]), null);
            Console.WriteLine(string.IsNullOrEmpty(errors) ? "OK: the declaration meets its schema." : "FAILED\n" + errors);
            // Gives 0 when valid, or 1 after listing the errors.
            return Task.FromResult(string.IsNullOrEmpty(errors) ? 0 : 1);
        }
    }
}
