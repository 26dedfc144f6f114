/*
 * Builds, refreshes and reads back the rows of a declaration as DeklElem records keyed by
 * DkE_Numer. Rows 1 to 3 take text: the calculated data, the input hash and the declaration
 * details serialized by ToNamedJson. Further rows come from reflection over the details object's
 * properties that carry DeklElemMappingAttribute, whose Number, Description and ValueType choose
 * the row and the columns that hold the value. SetSecondaryDeklElem writes values and
 * MapDeklElemToDeclValue reads them back, so the two switches must stay in step for a value type
 * to round-trip.
 */
using DeclarationJsonHelpers;
using Optima.Core.Common;
using Optima.Core.DeclarationsService.Models.InputDataApiModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Optima.Core.DeclarationsService.DeclarationsDbServices
{
    public class DeclarationElementsService : IDeclarationElementsService
    {
        /// <summary>
        /// Returns the three fixed rows followed by one row per mapped property; the key and
        /// DkE_DkNID are left at their defaults here.
        /// </summary>
        public ICollection<DeklElem> GetNewDeclarationElements(string calculatedData, IInputData inputData)
        {
            List<DeklElem> newDeklElems = new List<DeklElem>();

            newDeklElems.AddRange(CreatePrimaryDeklElems(calculatedData, inputData));
            newDeklElems.AddRange(CreateSecondaryDeklElems(inputData.DeclarationDetails));

            return newDeklElems;
        }

        private ICollection<DeklElem> CreatePrimaryDeklElems(string calculatedData, IInputData inputData)
        {
            return new List<DeklElem>()
            {
                new DeklElem()
                {
                    // Numbers 1, 2 and 3 are the slots that SetExistingDeclarationElements later
                    // finds by number; for these rows only the text column is set and both decimal
                    // columns stay zero.
                    DkE_Numer = 1,
                    DkE_WartoscTekst = calculatedData,
                    DkE_Opis = "Wypełniona deklaracja web w formacie JSON",
                },
                new DeklElem()
                {
                    DkE_Numer = 2,
                    DkE_WartoscTekst = inputData.InputDataHash,
                    DkE_Opis = "Hash Danych wejściowych",
                },
                new DeklElem()
                {
                    DkE_Numer = 3,
                    DkE_WartoscTekst = DeclarationJsonExtensions.ToNamedJson(inputData.DeclarationDetails),
                    DkE_Opis = "Dane wchodzące do aplikacji deklaracje z Optimy w formacie JSON",
                },
            };
        }

        private ICollection<DeklElem> CreateSecondaryDeklElems(IDeclarationDetails declarationDetails)
        {
            List<DeklElem> deklElems = new List<DeklElem>();
            // Properties come from the runtime type, so attributes declared on the concrete
            // details class are found even though the parameter is typed as the interface.
            var propeties = declarationDetails.GetType().GetProperties();

            foreach (var property in propeties
                .Where(p => p.GetCustomAttribute<DeklElemMappingAttribute>() != null))
            {
                var attribute = property.GetCustomAttribute<DeklElemMappingAttribute>();
                var deklElem = new DeklElem()
                {
                    DkE_Numer = attribute.Number,
                    DkE_Opis = attribute.Description,
                };
                var value = property.GetValue(declarationDetails);
                // The row is added even when the value does not parse or the type has no case;
                // such a row keeps its number and description, empty text and zero decimals.
                SetSecondaryDeklElem(deklElem, value, attribute.ValueType);
                deklElems.Add(deklElem);
            }

            return deklElems;
        }

        private void SetSecondaryDeklElem(DeklElem deklElem, object value, DeklElemValueType valueType)
        {
            // A value that does not parse, or is not a DateTime for the DateTime case, leaves the
            // row unchanged, and a type with no case returns without change.
            switch (valueType)
            {
                case DeklElemValueType.Text:
                    {
                        deklElem.DkE_WartoscTekst = value.ToString();
                        deklElem.DkE_WartoscL = 0M;
                        deklElem.DkE_WartoscM = 0M;
                        break;
                    }
                case DeklElemValueType.Decimal:
                    {
                        // A decimal goes into DkE_WartoscL with DkE_WartoscM set to 1, so 123.45
                        // gives L = 123.45, M = 1 and empty text; parsing the ToString output
                        // follows the current culture's number format.
                        if (decimal.TryParse(value.ToString(), out decimal newValue))
                        {
                            deklElem.DkE_WartoscL = newValue;
                            deklElem.DkE_WartoscM = 1;
                            deklElem.DkE_WartoscTekst = string.Empty;
                        }

                        break;
                    }
                case DeklElemValueType.Integer:
                    {
                        // An integer is stored the other way round, with the number in
                        // DkE_WartoscM and 1 in DkE_WartoscL, so 42 gives L = 1, M = 42; reading
                        // back uses M for this type.
                        if (int.TryParse(value.ToString(), out int newValue))
                        {
                            deklElem.DkE_WartoscL = 1;
                            deklElem.DkE_WartoscM = newValue;
                            deklElem.DkE_WartoscTekst = string.Empty;
                        }

                        break;
                    }
                case DeklElemValueType.DateTime:
                    {
                        // Only a boxed DateTime is accepted, so a string holding a date leaves the
                        // row unchanged. The converted date goes into DkE_WartoscL and is read
                        // back with FromClarionDate.
                        if (value is DateTime)
                        {
                            DateTime dt = (DateTime)value;
                            deklElem.DkE_WartoscTekst = string.Empty;
                            deklElem.DkE_WartoscL = dt.ToClarionDate();
                            deklElem.DkE_WartoscM = 1;
                        }

                        break;
                    }
                default: return;
            }
        }

        /// <summary>
        /// Updates rows loaded with an existing declaration in place instead of adding new ones.
        /// Rows 1 to 3 are found by number and overwritten, then mapped rows are refreshed, so each
        /// number looked up must already be present in deklElems. Rows with numbers that nothing
        /// maps are left as they are.
        /// </summary>
        public void SetExistingDeclarationElements(string calculatedData, IInputData inputData, ICollection<DeklElem> deklElems)
        {
            var newCalculatedData = deklElems.FirstOrDefault(x => x.DkE_Numer == 1);
            newCalculatedData.DkE_WartoscTekst = calculatedData;

            var newInputDataHash = deklElems.FirstOrDefault(x => x.DkE_Numer == 2);
            newInputDataHash.DkE_WartoscTekst = inputData.InputDataHash;

            var newDeclarationDetailsJsonText = deklElems.FirstOrDefault(x => x.DkE_Numer == 3);
            newDeclarationDetailsJsonText.DkE_WartoscTekst = DeclarationJsonExtensions.ToNamedJson(inputData.DeclarationDetails);

            SetSecondaryDeklElemValues(inputData.DeclarationDetails, deklElems);
        }

        private void SetSecondaryDeklElemValues(IDeclarationDetails declarationDetails, ICollection<DeklElem> deklElems)
        {
            var propeties = declarationDetails.GetType().GetProperties();

            foreach (var property in propeties
                .Where(p => p.GetCustomAttribute<DeklElemMappingAttribute>() != null))
            {
                var attribute = property.GetCustomAttribute<DeklElemMappingAttribute>();
                // The row is matched by the attribute's Number; when several rows share a number,
                // only the first is updated.
                var deklElem = deklElems.FirstOrDefault(x => x.DkE_Numer == attribute.Number);
                var value = property.GetValue(declarationDetails);
                SetSecondaryDeklElem(deklElem, value, attribute.ValueType);
            }
        }

        /// <summary>
        /// Fills the mapped properties of declarationDetails from stored rows. An empty collection
        /// returns at once and leaves every property as it was.
        /// </summary>
        public void MapDeklElemsToDeclarationDetails<T>(ICollection<DeklElem> deklElems, T declarationDetails)
            where T : IDeclarationDetails
        {
            if (!deklElems.Any())
            {
                return;
            }

            // Unlike the writing methods, this reads properties from typeof(T), so only properties
            // visible on T are set, not extra ones on a more derived runtime type.
            var propeties = typeof(T).GetProperties();

            foreach (var property in propeties
                .Where(p => p.GetCustomAttribute<DeklElemMappingAttribute>() != null))
            {
                var attribute = property.GetCustomAttribute<DeklElemMappingAttribute>();
                var deklElem = deklElems.FirstOrDefault(e => e.DkE_Numer == attribute.Number);
                var value = MapDeklElemToDeclValue(deklElem, attribute.ValueType);
                // SetValue needs the boxed result to match the property type, for example int for
                // an Integer mapping and decimal for a Decimal one.
                property.SetValue(declarationDetails, value);
            }
        }

        private object MapDeklElemToDeclValue(DeklElem value, DeklElemValueType valueType)
        {
            switch (valueType)
            {
                case DeklElemValueType.Text:
                    return value.DkE_WartoscTekst;

                case DeklElemValueType.Decimal:
                    return value.DkE_WartoscL;

                case DeklElemValueType.Integer:
                    // The cast to int drops any fractional part, so 42.0 becomes 42.
                    return (int)value.DkE_WartoscM;

                case DeklElemValueType.DateTime:
                    return DateTimeExtensions.FromClarionDate(value.DkE_WartoscL);

                default:
                    // A value type with no case throws here, while the writing side leaves the row
                    // unchanged for such a type.
                    throw new ArgumentOutOfRangeException(nameof(valueType), $"Unhandled DeklElemValueType: {valueType}");
            }
        }
    }
}
