/*
 * Holds an integer id paired with a string code, both set by the constructor and freely changed
 * afterwards through the plain property setters.
 */
namespace Optima.Utils.DynamicLanguage.DynamicParameters
{
	public class ComplexValue
	{
		private int id;

		private string code;

		public int Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public string Code
		{
			get
			{
				return code;
			}
			set
			{
				code = value;
			}
		}

		public ComplexValue(int id, string code)
		{
			Id = id;
			Code = code;
		}
	}
}
