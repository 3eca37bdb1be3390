namespace GameDataEditor {
	/// <summary>
	/// An item of the LevelData schema: the stars won on the level.
	/// </summary>
	public class GDELevelDataData {
		public string key;
		public int nowStars;
	}
}
