/*
 * Orders player IDs by rating as of the game's current date, using bubble sort with a surname
 * tie-break. The two list methods keep parallel lists of ratings, IDs and surname ranks and swap
 * all three together. IDs for which PlayerData.PlayerExists is false are placed at the end in
 * their input order. SortArrayAscending returns the sorted ratings themselves rather than IDs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public static class Util {

	public static int[] SortArrayAscending( int[] arrayOfIDs ) {
		// A slot whose ID fails PlayerExists keeps the default 0, so it sorts to the front.
		int[] result = new int[arrayOfIDs.Length];
		
		for (int i = 0; i < arrayOfIDs.Length; i++) {
			if (PlayerData.PlayerExists(arrayOfIDs[i]))
				result [i] = Player.GetRating (arrayOfIDs [i], Game.instance.CurrentDate);
		}
		
		int temp = 0;
		bool bo;
		
		// Passes repeat until one pass makes no swap.
		do {
			bo = false;
			for (int i = 0; i < result.Length - 1; i++) {
				if (result [i] > result [i + 1]) {
					temp = result [i + 1];
					result [i + 1] = result [i];
					result [i] = temp;
					bo = true;
				}
				
				// This test runs after the possible swap above, so it compares the values now at i
				// and i+1. A second swap happens when string.Compare of the two GetSurname results
				// returns exactly 1.
				if (result [i] == result [i + 1]) {
					temp = string.Compare(PlayerData.GetSurname(result[i]), PlayerData.GetSurname(result[i+1]));
					if (temp == 1) {
						temp = result [i + 1];
						result [i + 1] = result [i];
						result [i] = temp;
						bo = true;
					}
				} 
			}
		} while(bo);
		
		return result;
	}

	/// <summary>
	/// Only IDs that pass PlayerExists are rated, with GetRatingQuick. The rating, ID and rank
	/// lists stay index-aligned through every swap.
	/// </summary>
	public static List<int> SortListDescending( List<int> listOfIDs ) {

		List<int> result = new List<int>();
		List<int> ratingList = new List<int>();
		List<int> nonPlayerSortlist = new List<int> ();
		List<string> surnameList = new List<string>();
		List<string> sortedSurnameList = new List<string>();
		// Each player's surname rank is the index of its surname in the sorted copy, so equal
		// surnames share the lowest index. For example, ["Y","X","Y"] gives ranks [1,0,1].
		List<int> surnameListSortedIndex = new List<int> ();

		for (int i = 0; i < listOfIDs.Count; i++) {
			if (PlayerData.PlayerExists(listOfIDs[i])) {
				ratingList.Add (Player.GetRatingQuick (listOfIDs [i], Game.instance.CurrentDate));
				result.Add(listOfIDs[i]);
				surnameList.Add(PlayerData.GetSurname(listOfIDs[i]));
				sortedSurnameList.Add(surnameList[surnameList.Count - 1]);
			} else {
				nonPlayerSortlist.Add(listOfIDs[i]);
			}
		}

		// List.Sort on strings uses the default comparer, which follows the current culture.
		sortedSurnameList.Sort ();
		for (int i = 0; i < surnameList.Count; i++) {
			surnameListSortedIndex.Add(sortedSurnameList.IndexOf(surnameList[i]));
		}

		int tempP = 0;
		int tempR = 0;
		int tempS = 0;
		bool bo;

		// Example: ratings [70,80,80] with ranks [2,1,0] become [80,80,70] with ranks [0,1,2]
		// after three passes, the last of which makes no swap.
		do {
			bo = false;
			for (int i = 0; i < ratingList.Count - 1; i++) {
				if (ratingList[i] < ratingList[i + 1]) {
					tempR = ratingList[i + 1];
					ratingList[i + 1] = ratingList[i];
					ratingList[i] = tempR;

					tempP = result[i + 1];
					result [i + 1] = result [i];
					result [i] = tempP;

					tempS = surnameListSortedIndex [i + 1];
					surnameListSortedIndex [i + 1] = surnameListSortedIndex [i];
					surnameListSortedIndex [i] = tempS;

					bo = true;
				}
				
				// Equal ratings put the lower surname rank first. This holds here and in the
				// ascending method alike.
				if ((ratingList[i] == ratingList[i + 1]) && (surnameListSortedIndex[i] > surnameListSortedIndex[i+1])) {
					tempR = ratingList[i + 1];
					ratingList[i + 1] = ratingList[i];
					ratingList[i] = tempR;

					tempP = result[i + 1];
					result [i + 1] = result [i];
					result [i] = tempP;

					tempS = surnameListSortedIndex [i + 1];
					surnameListSortedIndex [i + 1] = surnameListSortedIndex [i];
					surnameListSortedIndex [i] = tempS;

					bo = true;
				}
			}
		} while(bo);

		// Unknown IDs are appended unsorted, after every existing player.
		for (int i = 0; i < nonPlayerSortlist.Count; i++) {
			result.Add(nonPlayerSortlist[i]);
		}
		
		return result;
	}

	public static List<int> SortListAscending( List<int> listOfIDs ) {
		List<int> result = new List<int>();
		List<int> ratingList = new List<int>();
		List<int> nonPlayerSortlist = new List<int>();
		List<string> surnameList = new List<string>();
		List<string> sortedSurnameList = new List<string>();
		List<int> surnameListSortedIndex = new List<int> ();

		for (int i = 0; i < listOfIDs.Count; i++) {
			if (PlayerData.PlayerExists(listOfIDs[i])) {
				ratingList.Add (Player.GetRatingQuick (listOfIDs [i], Game.instance.CurrentDate));
				result.Add(listOfIDs[i]);
				surnameList.Add(PlayerData.GetSurname(listOfIDs[i]));
				sortedSurnameList.Add(surnameList[surnameList.Count - 1]);
			} else {
				nonPlayerSortlist.Add(listOfIDs[i]);
			}
		}

		sortedSurnameList.Sort ();
		for (int i = 0; i < surnameList.Count; i++) {
			surnameListSortedIndex.Add(sortedSurnameList.IndexOf(surnameList[i]));
		}
		
		int tempP = 0;
		int tempR = 0;
		int tempS = 0;
		bool bo;
		
		do {
			bo = false;
			for (int i = 0; i < ratingList.Count - 1; i++) {
				// This mirrors the descending method with the rating comparison reversed, and
				// ranks still break ties alphabetically. For example, ratings [80,70] become
				// [70,80].
				if (ratingList[i] > ratingList[i + 1]) {
					tempR = ratingList[i + 1];
					ratingList[i + 1] = ratingList[i];
					ratingList[i] = tempR;
					
					tempP = result[i + 1];
					result [i + 1] = result [i];
					result [i] = tempP;
					
					tempS = surnameListSortedIndex [i + 1];
					surnameListSortedIndex [i + 1] = surnameListSortedIndex [i];
					surnameListSortedIndex [i] = tempS;
					
					bo = true;
				}
				
				if ((ratingList[i] == ratingList[i + 1]) && (surnameListSortedIndex[i] > surnameListSortedIndex[i+1])) {
					tempR = ratingList[i + 1];
					ratingList[i + 1] = ratingList[i];
					ratingList[i] = tempR;
					
					tempP = result[i + 1];
					result [i + 1] = result [i];
					result [i] = tempP;
					
					tempS = surnameListSortedIndex [i + 1];
					surnameListSortedIndex [i + 1] = surnameListSortedIndex [i];
					surnameListSortedIndex [i] = tempS;
					
					bo = true;
				}
			}
		} while(bo);

		for (int i = 0; i < nonPlayerSortlist.Count; i++) {
			result.Add(nonPlayerSortlist[i]);
		}
		
		return result;
	}
}
