// A stand-in for the Firebase Analytics service (namespaces Firebase and Firebase.Analytics): each
// logged event is recorded with its parameters, and printed; nothing is sent anywhere. As the service
// does, a parameter whose name is not 1-40 letters, digits and underscores, starting with a letter, is
// dropped.
using System.Collections.Generic;
using System.Linq;

namespace Firebase
{
}

namespace Firebase.Analytics
{
	public class Parameter
	{
		public readonly string Name;
		public readonly object Value;
		public Parameter(string name, long value) { Name = name; Value = value; }
		public Parameter(string name, double value) { Name = name; Value = value; }
		public Parameter(string name, string value) { Name = name; Value = value; }
		public override string ToString() => Name + "=" + Value;
	}

	public static class FirebaseAnalytics
	{
		public const string EventAppOpen = "app_open", EventLevelUp = "level_up", EventShare = "share", EventSelectContent = "select_content";
		public const string ParameterLevel = "level", ParameterItemName = "item_name", ParameterContentType = "content_type", ParameterItemId = "item_id";
		public static readonly List<(string name, Parameter[] parameters)> Events = new List<(string, Parameter[])>();

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			parameters = parameters.Where(p => p.Name.Length is > 0 and <= 40 && char.IsAsciiLetter(p.Name[0]) && p.Name.All(c => char.IsAsciiLetterOrDigit(c) || c == '_')).ToArray();
			Events.Add((name, parameters));
			UnityEngine.Host.Note("analytics: " + string.Join(" ", parameters.Select(p => p.ToString()).Prepend(name)));
		}
	}
}
