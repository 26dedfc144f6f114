/*
 * Bundles a declaration header, its input data and the calculated declaration text into one
 * object. The constructor stores all three through private setters and then writes the calculated
 * text into the input data's FilledDeclaration, so the passed-in input object is changed as a side
 * effect. Nothing in this class changes the values after construction.
 */
using Optima.Core.DeclarationsService;
using Optima.Core.DeclarationsService.Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using Optima.Core.DeclarationsService.Models.DeclarationObject;

namespace Optima.Core.DeclarationsService.Models.DeclarationObject
{
    public class FullDeclaration<T> where T : class, IDeclarationDetails
    {
        private DeclarationHeader _header { get; set; }
        private IInputData<T> _inputData { get; set; }
        private string _calculatedData { get; set; }

        /// <summary>
        /// Creates an object that contains the data of the declaration and inputData parameters together.
        /// </summary>
        public FullDeclaration(DeclarationHeader header, IInputData<T> inputData, string calculatedData)
        {
            Header = header;
            InputData = inputData;
            CalculatedData = calculatedData;
            
            // Must run after the three assignments above because it reads both InputData and
            // CalculatedData; a null inputData makes it throw NullReferenceException.
            FillFilledDeclarationWithCalculatedData();
        }

        #region Properties

        public DeclarationHeader Header
        {
            get => _header;
            private set => _header = value;
        }

        public IInputData<T> InputData
        {
            get => _inputData;
            private set => _inputData = value;
        }

        public string CalculatedData
        {
            get => _calculatedData;
            private set => _calculatedData = value;
        }

        #endregion

        private void FillFilledDeclarationWithCalculatedData()
        {
            InputData.FilledDeclaration = CalculatedData;
        }
    }
}
