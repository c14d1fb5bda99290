/*
 * A serializable high-score table kept as parallel arrays, where PlayerName[i] and Score[i] form
 * entry i.
 */
using System;

namespace Fittest
{
	[Serializable]
	public struct HighScoreData
	{
		public string[] PlayerName;
		public int[] Score;
		public int Count;

		public HighScoreData(int count)
		{
			PlayerName = new string[count];
			Score = new int[count];

			Count = count;
		}
	}
}
