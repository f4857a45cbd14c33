// Stand-in for the i-mobile plugin's view id source: a new id on every call, never the same twice.
public class ViewIdManagement {
	static int lastViewId;

	public static int createViewId() {
		return ++lastViewId;
	}
}
