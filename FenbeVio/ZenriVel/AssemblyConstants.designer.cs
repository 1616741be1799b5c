namespace ZenriVel
{
	internal static class AssemblyConstants
	{
		public const string CurrentPublicationYear = "2015";
		public const string FirstPublicationYear = "2015";			
	}
}
