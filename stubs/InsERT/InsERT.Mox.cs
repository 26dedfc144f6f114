// Stand-in for the InsERT nexo SDK's business-object layer (InsERT.Mox.*): a business object edits
// one entity, checks it (entities report the values they lack) and saves it into the company
// database; its unit of work and validation errors are what the connector lists on failure.
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT.Moria.ModelDanych.Encje;
using InsERT.Mox.BusinessObjects;
using InsERT.Mox.Validation;

namespace InsERT.Mox.ObiektyBiznesowe
{
    public interface IObiektBiznesowy : IBusinessObject, IDisposable
    {
        bool Zapisz();
    }

    /// <summary>A business object over its entity Dane.</summary>
    public abstract class ObiektBiznesowy<T> : IObiektBiznesowy, IGetUnitOfWork where T : Encja
    {
        protected readonly BazaNexo Baza;

        protected ObiektBiznesowy(BazaNexo baza, T dane)
        {
            Baza = baza;
            Dane = dane;
        }

        public T Dane { get; }

        public UnitOfWork UnitOfWork => new UnitOfWork(this);

        /// <summary>The entities checked on saving: the object's own and those it holds.</summary>
        protected virtual IEnumerable<Encja> Encje => new Encja[] { Dane };

        public IEnumerable<ITypedDataErrorInfo> InvalidData => Encje.Where(e => e.Errors.Any() || e.MemberErrors.Any()).ToList();

        /// <summary>The validation messages, one per error of each entity.</summary>
        public List<string> PobierzKomunikatyBledow() =>
            InvalidData.SelectMany(e => e.Errors.Select(b => b + ": " + e.GetType().Name)
                .Concat(e.MemberErrors.SelectMany(g => g.Select(p => g.Key + ": " + e.GetType().Name + "." + p)))).ToList();

        /// <summary>Stores the entity when it is valid; false (and nothing stored) otherwise.</summary>
        public virtual bool Zapisz()
        {
            if (InvalidData.Any())
            {
                return false;
            }

            Baza.Dodaj(Dane);
            return true;
        }

        public void Dispose()
        {
        }
    }
}

namespace InsERT.Mox.BusinessObjects
{
    public interface IBusinessObject
    {
        IEnumerable<ITypedDataErrorInfo> InvalidData { get; }
    }

    public interface IGetUnitOfWork
    {
        UnitOfWork UnitOfWork { get; }
    }

    /// <summary>The business objects saved together; here the one object.</summary>
    public class UnitOfWork
    {
        public UnitOfWork(object uczestnik)
        {
            Participants = new[] { uczestnik };
        }

        public IEnumerable<object> Participants { get; }
    }
}

namespace InsERT.Mox.Validation
{
    public interface ITypedDataErrorInfo
    {
        IEnumerable<IDataError> Errors { get; }
        IEnumerable<IGrouping<IDataError, string>> MemberErrors { get; }
    }

    public interface IDataError
    {
    }

    public class BladDanych : IDataError
    {
        private readonly string opis;

        public BladDanych(string opis)
        {
            this.opis = opis;
        }

        public override string ToString() => opis;
    }
}

namespace InsERT.Moria.ModelDanych.Encje
{
    /// <summary>An entity: the values it lacks are its member errors.</summary>
    public abstract class Encja : ITypedDataErrorInfo
    {
        private static readonly IDataError Brak = new BladDanych("Brak wymaganej wartości");

        /// <summary>Names of the required members left empty.</summary>
        protected virtual IEnumerable<string> BrakujacePola() => Enumerable.Empty<string>();

        /// <summary>Errors of the entity as a whole.</summary>
        protected virtual IEnumerable<string> BledyEncji() => Enumerable.Empty<string>();

        public IEnumerable<IDataError> Errors => BledyEncji().Select(b => new BladDanych(b)).ToList();

        public IEnumerable<IGrouping<IDataError, string>> MemberErrors => BrakujacePola().GroupBy(p => Brak).ToList();
    }
}
