namespace SpExec.Common.Environment
{
	/// <summary>
	/// What the running application is: its level (edition) and its role. The host sets both once
	/// at start-up, from its licence; every component reads them through <see cref="I"/>.
	/// </summary>
	public class ApplicationInfo
	{
		private static readonly ApplicationInfo s_instance = new ApplicationInfo();

		private ApplicationInfo()
		{
		}

		/// <summary>
		/// The one instance of the process.
		/// </summary>
		public static ApplicationInfo I
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Level (edition) of the running application.
		/// </summary>
		public ApplicationLevel Level { get; set; }

		/// <summary>
		/// Role of the running application.
		/// </summary>
		public Role Role { get; set; }

		/// <summary>
		/// True for the standard edition of the product (folders open to every user).
		/// </summary>
		public bool IsStandard { get; set; }
	}
}
