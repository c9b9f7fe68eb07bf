// Shared between scenes: the menu sets the chosen mode here for Play_Game to read.
public class Global {
	public static string CURRENT_MODE;
}
