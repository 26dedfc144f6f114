// Stand-in for the accounting host's COM automation API, library CDNBase: the application object,
// its sign-in calls, the login and the session. No COM here: objects are plain classes, created by
// their ProgId through HostRegistry, and a session's Save keeps its objects in HostStore. The first
// application object seeds the store from HostCom.json (HostSeed).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CDNBase
{
    public partial interface Application
    {
        string KonfigConnectStr { get; set; }
        string UILanguage { get; set; }
        int UILCID { get; set; }
        int CIV { get; set; }
        void LockApp(int Optima_Wersja, int Timeout = 0);
        void UnlockApp();
        void LoginOut();
        void Refresh();
        ILogin Login(string Operator, string Haslo, string Firma, params byte[] Moduly);
        ILogin LoginDomain(string Firma, int LogujDoFirmy, params byte[] Moduly);
        ILogin LoginOpe(string Operator, string Haslo, params byte[] Moduly);
        ILogin Login2Firm(string Firma, params byte[] Moduly);
        ILogin LoginSubscription(string Operator, string Haslo, string Firma, params byte[] Moduly);
        ILogin LoginDomainSubscription(string Firma, int LogujDoFirmy, params byte[] Moduly);
        ILogin LoginOpeSubscription(string Operator, string Haslo, params byte[] Moduly);
        ILogin Login2FirmSubscription(string Firma, params byte[] Moduly);
    }

    /// <summary>The host's application object: keeps its settings, lock and current login.</summary>
    public class ApplicationClass : Application
    {
        private Login current;

        public ApplicationClass()
        {
            HostSeed.Load();
        }

        public string KonfigConnectStr { get; set; }
        public string UILanguage { get; set; }
        public int UILCID { get; set; }
        public int CIV { get; set; }
        public bool Locked { get; private set; }

        public void LockApp(int Optima_Wersja, int Timeout = 0) => Locked = true;
        public void UnlockApp() => Locked = false;
        public void LoginOut() => current = null;
        public void Refresh() { }

        /// <summary>The companies of the host, as its configuration database lists them.</summary>
        public IEnumerable<IFirma> Firmy => HostStore.Companies();

        /// <summary>
        /// The module bytes are ignored in this stub, so every login gets the same result; in the
        /// host, they name the modules whose licences the login takes.
        /// </summary>
        public ILogin Login(string Operator, string Haslo, string Firma, params byte[] Moduly) => SignIn(Firma, CheckPassword(Operator, Haslo));
        public ILogin LoginDomain(string Firma, int LogujDoFirmy, params byte[] Moduly) => SignIn(LogujDoFirmy == 0 ? null : Firma, null);
        public ILogin LoginOpe(string Operator, string Haslo, params byte[] Moduly) => SignIn(current?.Firm?.Name, CheckPassword(Operator, Haslo));
        public ILogin Login2Firm(string Firma, params byte[] Moduly) => SignIn(Firma, current?.OperatorParam.Akronim);
        public ILogin LoginSubscription(string Operator, string Haslo, string Firma, params byte[] Moduly) => Login(Operator, Haslo, Firma, Moduly);
        public ILogin LoginDomainSubscription(string Firma, int LogujDoFirmy, params byte[] Moduly) => LoginDomain(Firma, LogujDoFirmy, Moduly);
        public ILogin LoginOpeSubscription(string Operator, string Haslo, params byte[] Moduly) => LoginOpe(Operator, Haslo, Moduly);
        public ILogin Login2FirmSubscription(string Firma, params byte[] Moduly) => Login2Firm(Firma, Moduly);

        /// <summary>An operator given a password in the operator list signs in only with it.</summary>
        private static string CheckPassword(string operatorName, string password)
        {
            var op = HostStore.Operator(operatorName ?? string.Empty);
            if (op.Haslo != null && op.Haslo != (password ?? string.Empty))
            {
                throw new System.Runtime.InteropServices.COMException($"Nieprawidłowe hasło operatora {op.Akronim}.");
            }

            return operatorName;
        }

        private ILogin SignIn(string company, string operatorName)
        {
            if (!Locked)
            {
                throw new InvalidOperationException("The application object is not locked.");
            }

            current = new Login(company == null ? null : HostStore.Company(company), HostStore.Operator(operatorName ?? string.Empty));
            return current;
        }
    }

    public partial interface ILogin
    {
        IFirma Firm { get; }
        IOperatorParam OperatorParam { get; }
        int OperatorID { get; }
        int StanowiskoID { get; }
        IAdoSession CreateSession();
        object CreateObject(string ProgId);
    }

    public partial interface IFirma
    {
        int ID { get; }
        string Name { get; }
        string GUID { get; }
    }

    public partial interface IOperatorParam
    {
        string Akronim { get; }
        string Nazwisko { get; }
    }

    public class Login : ILogin
    {
        public Login(IFirma firm, HostStore.OperatorRow op)
        {
            Firm = firm;
            OperatorParam = op;
            OperatorID = op.ID;
        }

        public IFirma Firm { get; }
        public IOperatorParam OperatorParam { get; }
        public int OperatorID { get; }
        public int StanowiskoID => 1;
        public IAdoSession CreateSession() => new AdoSession(this);
        public object CreateObject(string ProgId) => HostRegistry.Create(ProgId, this);
    }

    public partial interface IAdoSession : IDisposable
    {
        void Save();
    }

    public partial interface ISession
    {
        object CreateObject(string ProgId, object Where);
    }

    public partial interface ICollection : IEnumerable
    {
        int Count { get; }
        object AddNew(object Original = null);
        void Delete(object Item);
    }

    public partial interface IAdoCollection : ICollection
    {
        void Delete(string Where);
    }

    /// <summary>A session: objects created in it are kept in the store when it is saved.</summary>
    public class AdoSession : IAdoSession, ISession
    {
        private readonly List<HostObject> pending = new List<HostObject>();

        public AdoSession(ILogin login)
        {
            Login = login;
        }

        public ILogin Login { get; }

        public object CreateObject(string ProgId, object Where)
        {
            if (Where == null || Where == Type.Missing)
            {
                var created = HostRegistry.Create(ProgId, Login);
                if (created is HostObject hostObject)
                {
                    hostObject.Session = this;
                    pending.Add(hostObject);
                }

                return created;
            }

            var found = HostStore.Find(Login.Firm, ProgId, Where.ToString()).FirstOrDefault();
            if (found == null)
            {
                throw new KeyNotFoundException($"{ProgId}: no object where {Where}");
            }

            found.Session = this;
            pending.Add(found);
            return found;
        }

        internal void Track(HostObject hostObject) => pending.Add(hostObject);

        /// <summary>An object used as a collection is not itself an object to save.</summary>
        internal void Untrack(HostObject hostObject) => pending.Remove(hostObject);

        public void Save()
        {
            foreach (var hostObject in pending)
            {
                HostStore.Save(Login.Firm, hostObject);
            }

            pending.Clear();
        }

        public void Dispose() => pending.Clear();
    }
}
