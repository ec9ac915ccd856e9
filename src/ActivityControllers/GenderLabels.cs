using Metadata;

namespace ActivityControllers
{
	/// <summary>
	/// The name colour of each gender, as the chat writes it: pink for female, blue otherwise.
	/// </summary>
	internal static class GenderLabels
	{
		public static string GetColorHex(Gender gender)
		{
			return gender == Gender.Female ? "FF58DF" : "66B2FD";
		}
	}
}
