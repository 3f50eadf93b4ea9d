// Stand-in for the Firebase App SDK: the default app and the check of Google Play services, whose state is the
// "dependencyStatus" of the services file's "firebase" section ("Available" when absent); fixing makes it Available.
using System;
using System.Threading.Tasks;
using Stubs;

namespace Firebase
{
	public enum DependencyStatus
	{
		Available,
		UnavailableOther,
	}

	public class FirebaseApp
	{
		static FirebaseApp defaultApp;

		public static FirebaseApp Create()
		{
			if (defaultApp == null)
			{
				defaultApp = new FirebaseApp();
			}
			return defaultApp;
		}

		public static DependencyStatus CheckDependencies()
		{
			var status = (string)ServiceData.Section("firebase")["dependencyStatus"] ?? "Available";
			return status == "Available" ? DependencyStatus.Available : DependencyStatus.UnavailableOther;
		}

		public static Task FixDependenciesAsync()
		{
			ServiceData.Section("firebase")["dependencyStatus"] = "Available";
			return Task.CompletedTask;
		}
	}
}
