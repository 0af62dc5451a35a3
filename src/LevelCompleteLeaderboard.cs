/*
 * Shows the top leaderboard entries for a level in two scopes, friends and everyone.
 * LoadLeaderboardData asks LeaderboardsManager for the scores, builds name and score strings for
 * both scopes into fields, and reports success through a callback. RefreshLeaderboardTexts shows
 * the pair for the scope stored in LocalSettings and dims the other scope's button. The scope
 * buttons only write LocalSettings; the scope-change handler subscribed in Start refreshes the
 * display.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prime31;
using ExtensionMethods;

public class LevelCompleteLeaderboard : MonoBehaviour 
{
	[SerializeField]
	private Text	_leaderboardNamesText;
	
	[SerializeField]
	private Text	_leaderboardTimesText;
	
	[SerializeField]
	private Button	_friendsButton;
	
	[SerializeField]
	private Button	_everyoneButton;
	
	/// <summary>
	/// These stay null until a load succeeds. After that they hold newline-separated lines, one per
	/// entry.
	/// </summary>
	private string _friendsLeaderboardNames;
	private string _friendsLeaderboardScores;
	
	private string _everyoneLeaderboardNames;
	private string _everyoneLeaderboardScores;
	
	void Awake()
	{
		Check.Null(_leaderboardNamesText	);
		Check.Null(_leaderboardTimesText	);
		
		Check.Null(_everyoneButton		);
		Check.Null(_friendsButton			);
		
		// At this point the strings are still null, so this mainly applies the button colors for
		// the stored scope.
		RefreshLeaderboardTexts();
	}
	
	void Start()
	{
		_leaderboardNamesText.text	= string.Empty;
		_leaderboardTimesText.text	= string.Empty;
		
		LocalSettings.LevelSelelectionLeaderboardScopeHasChangedEvent += HandleLevelSelelectionLeaderboardScopeHasChangedEvent;
	}
	
	void OnDestroy() 
	{
		// The event is static, so without this it would keep calling into this destroyed
		// component.
		LocalSettings.LevelSelelectionLeaderboardScopeHasChangedEvent -= HandleLevelSelelectionLeaderboardScopeHasChangedEvent;	
	}
	
	public void LoadLeaderboardData(string leaderboardID, bool onlyFromCache, System.Action<bool> completion)
	{
		PersistentSingleton<LeaderboardsManager>.Instance.Top3ScoresInLeaderboard(leaderboardID, onlyFromCache, 
		delegate (bool error, string loadedLeaderboardID, CombinedLeaderboard combinedLeaderboard)
		{
			// Ignores replies that arrive after destruction, and replies for a leaderboard other
			// than the one this call requested.
			if (this != null && loadedLeaderboardID == leaderboardID)
			{
				if (!error)
				{
					CreateNamesAndScores(combinedLeaderboard.FriendsLeaderboard, out _friendsLeaderboardNames, out _friendsLeaderboardScores);
					CreateNamesAndScores(combinedLeaderboard.EveryoneLeaderboard, out _everyoneLeaderboardNames, out _everyoneLeaderboardScores);
					
					RefreshLeaderboardTexts();

					if (completion != null)
					{
						completion(true);
					}
				}
				else if (completion != null)
				{
					// On error the stored strings are left unchanged and the caller gets false.
					completion(false);	
				}
			}
		});
	}
	
	//------------------------------------------------
    // Buttons
    //------------------------------------------------

	public void FriendsButtonPressed()
	{
		LocalSettings.LevelSelelectionLeaderboardScope = LeaderboardsManager.LeaderboardScope.Friends;
	}
	
	public void EveryoneButtonPressed()
	{
		LocalSettings.LevelSelelectionLeaderboardScope = LeaderboardsManager.LeaderboardScope.Everyone;
	}
	
	//------------------------------------------------
    // Private
    //------------------------------------------------
	
	private void CreateNamesAndScores(List<GPGScore> leaderboard, out string names, out string scores)
	{
		names	= string.Empty;
		scores	= string.Empty;
		
		int rank = 0;
		foreach (var score in leaderboard)
		{
			// Display names are cut to at most 25 characters.
			string displayName = score.displayName.Substring(0, Mathf.Min(score.displayName.Length, 25));

			// Only entries after the first get a leading newline, so two entries give "1 - A\n2 -
			// B". An empty list leaves both strings empty.
			if (rank == 0) 
			{
				names	+= string.Format("{0} - {1}", rank+1, displayName);
				scores	+= string.Format("{0}", score.formattedScore);
			}
			else
			{
				names	+= string.Format("\n{0} - {1}", rank+1, displayName);
				scores	+= string.Format("\n{0}", score.formattedScore);
			}

			++rank;
		}
	}

	private void RefreshLeaderboardTexts()
	{
		// The selected scope's button gets alpha 1.0 and the other gets 0.3. The highlighted and
		// disabled colors copy the normal color so hovering or disabling does not change the look.
		// ColorBlock is a struct, so each copy is edited and then assigned back.
		if (LocalSettings.LevelSelelectionLeaderboardScope == LeaderboardsManager.LeaderboardScope.Friends)
		{
			ColorBlock colors	= _friendsButton.colors;
			colors.normalColor	= colors.normalColor.ColorWithAlpha(1.0f);
			colors.highlightedColor = colors.normalColor;
			colors.disabledColor = colors.normalColor;
			_friendsButton.colors	= colors;
			
			colors				= _everyoneButton.colors;
			colors.normalColor	= colors.normalColor.ColorWithAlpha(0.3f);
			colors.highlightedColor = colors.normalColor;
			colors.disabledColor = colors.normalColor;
			_everyoneButton.colors	= colors;
			
			_leaderboardNamesText.text	= _friendsLeaderboardNames;
			_leaderboardTimesText.text	= _friendsLeaderboardScores;
		}
		else
		{
			ColorBlock colors	= _friendsButton.colors;
			colors.normalColor	= colors.normalColor.ColorWithAlpha(0.3f);
			colors.highlightedColor = colors.normalColor;
			colors.disabledColor = colors.normalColor;
			_friendsButton.colors	= colors;
			
			colors				= _everyoneButton.colors;
			colors.normalColor	= colors.normalColor.ColorWithAlpha(1.0f);
			colors.highlightedColor = colors.normalColor;
			colors.disabledColor = colors.normalColor;
			_everyoneButton.colors	= colors;
			
			_leaderboardNamesText.text	= _everyoneLeaderboardNames;
			_leaderboardTimesText.text	= _everyoneLeaderboardScores;
		}
	}
	
	private void HandleLevelSelelectionLeaderboardScopeHasChangedEvent(LeaderboardsManager.LeaderboardScope scope)
	{
		RefreshLeaderboardTexts();
	}
}
