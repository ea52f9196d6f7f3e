/// <summary>
/// Lazily creates one shared T the first time inst is read, with no locking.
/// </summary>
public abstract class Singleton<T> where T : Singleton<T>, new() {
	private static T _Instance;

	public static T inst {
		get {
			if(_Instance == null) {
				_Instance = new T();
			}
			return _Instance;
		}
	}
}
