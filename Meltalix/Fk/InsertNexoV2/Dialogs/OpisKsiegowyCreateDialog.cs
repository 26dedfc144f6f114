/*
 * Dialog that collects a bookkeeping description and its remarks and creates it through
 * OpisKsiegowyNexoCreator before closing with OK.
 */
namespace Fk.InsertNexoV2.Dialogs
{
	using Common.UI.Dialogs;
	using DevExpress.XtraEditors;
	using DevExpress.XtraLayout;
	using Fk.InsertNexo.ApiItems;
	using Fk.InsertNexoV2.Creators;
	using Meltalix.Data;
	using Meltalix.Data.Interfaces;
	using Meltalix.Data.Items;
	using System;
	public partial class OpisKsiegowyCreateDialog : BaseOkCancelDialog
	{
		public DaneIdKodClass Opis { get; private set; }

		readonly IProgramFKClass programFK;
		public OpisKsiegowyCreateDialog(IProgramFKClass programFK)
		{
			this.programFK = programFK;
			InitializeComponent();
		}
		protected override bool IsFormValid()
		{
			m_ErrorProvider.ClearErrors();
			// Only the content field is required; remarks may stay empty.
			if (string.IsNullOrEmpty(trescEdit.Text))
				m_ErrorProvider.SetError(trescEdit, "Uzupełnij treść");
			return !m_ErrorProvider.HasErrors;
		}

		protected override void OnOkClick()
		{
			base.OnOkClick();
			// Content goes to Kod and remarks to Nazwa; Opis ends up as this local object, not the
			// creator's response.
			var opis = new DaneIdKodClass()
			{
				Kod = trescEdit.Text,
				Nazwa = uwagiEdit.Text,
			};
			var creator = new OpisKsiegowyNexoCreator(programFK, base.Context);
			// A failed create throws with the creator's message, leaving Opis and DialogResult
			// unset.
			if (!(creator.Create(opis)))
				throw new Exception(creator.Error);
			this.Opis = opis;
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}


}
