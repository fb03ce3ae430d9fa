/*
 * Holds process-wide static state: the current residence id and the schema version this code
 * supports.
 */
namespace TelreRo.HomeManager.AL
{
	public sealed class App
	{
		private static int residenceId;

		private App()
		{
		}

		public static int ResidenceId
		{
			get {return residenceId;}
			set {residenceId = value;}
		}

		public static float SupportedSchemaVersion
		{
			get {return 2.2f;}
		}
	}
}
