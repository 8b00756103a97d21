/// <summary>
/// Player preferences kept in the save file "playerPrefs", with a default for a key never saved.
/// </summary>
public static class SaveLoad {
	private const string _file = "playerPrefs?tag=";

	public static void SaveBool(string key, bool value) {
		ES2.Save(value, _file + key);
	}

	public static void SaveString(string key, string value) {
		ES2.Save(value, _file + key);
	}

	public static string LoadString(string key, string defaultValue) {
		return ES2.Exists(_file + key) ? ES2.Load<string>(_file + key) : defaultValue;
	}

	public static int LoadInt(string key) {
		return ES2.Exists(_file + key) ? ES2.Load<int>(_file + key) : 0;
	}
}
