/*
 * Shows leaderboard pages in an ExtendScrollList: rows are appended with three top-rank prefabs
 * for the first three positions and a normal prefab afterward, and a "more" item is added after
 * any full page. Clicking that last item asks LeaderboardController for the next page, whose rows
 * arrive through insertDataToRankList. A space-separated summary string fills four player labels,
 * and destroyListItems resets the list, the page counter and the labels.
 */
using System.Collections.Generic;
using UnityEngine;

public class rankController : MonoBehaviour {

	
	
	public GameObject rankList_no1;//前三名
	public GameObject rankList_no2;
	public GameObject rankList_no3;
	public GameObject rankList_normal;
	public GameObject moreDownBtn;//加载更多的按钮
	
	public GameObject playerScoreInfo_rank;
	public GameObject playerScoreInfo_no;
	public GameObject playerScoreInfo_name;
	public GameObject playerScoreInfo_time;

	
	private int curPage;
	private bool bHasDownBtn = false;
	
	
	/// <summary>
	/// Set in Start, so it stays null until this component has started.
	/// </summary>
	public static rankController instance = null;
	void Start () {
		instance = this;
	}
	
	
	public void insertDataToRankList(List<Leaderboard.MKScore> list){
		// The trailing "more" item is removed first so new rows continue from the last real row.
		if(rankList.Count>=1 && bHasDownBtn){//去掉下载按钮
			bHasDownBtn = false;
			rankList.RemoveItem(rankList.Count-1, true);
		}

		// Positions continue across pages; with 10 rows per page, the first page uses indices 0-2
		// for the top prefabs and 3-9 for normal rows, and later pages use only normal rows.
		int index = rankList.Count;
		List<string> inputStr = new List<string>();
		for(int i=0;i<list.Count;++i){
			// The count is checked before each row, so the list stops at 200 rows, and this early
			// return also skips adding the "more" item.
			if(rankList.Count >= MAX_LINES){//最多显示20*10名玩家
				return;
			}
			
			Leaderboard.MKScore so = list[i];
			string rankStr = "" + so.getRank();
			string noStr = "" + so.getMimihao();
			string nameStr = so.getName();
			string scoreStr = so.getScore();
			// Top rows get three strings without the rank, and normal rows get four with the rank
			// first.
			if(index <= 2){
				inputStr.Clear();
				inputStr.Add(noStr);
				inputStr.Add(nameStr);
				inputStr.Add(scoreStr);
				if(index==0){
					rankList.CreateItem(rankList_no1, index, inputStr);
				}else if(index==1){
					rankList.CreateItem(rankList_no2, index, inputStr);
				}else if(index==2){
					rankList.CreateItem(rankList_no3, index, inputStr);
				}
				
			}else{
				inputStr.Clear();
				inputStr.Add(rankStr);
				inputStr.Add(noStr);
				inputStr.Add(nameStr);
				inputStr.Add(scoreStr);
				rankList.CreateItem(rankList_normal, index, inputStr);
			}
			index++;
		}
		// Only a page exactly as long as the page size gets a "more" item; a shorter page is
		// treated as the end of the list.
		if(list.Count == LeaderboardController.instance.getMaxNumInOnePage()){
			rankList.CreateItem(moreDownBtn);
			bHasDownBtn = true;
		}
		
	}
	
	
	public void destroyListItems(){
		// Resetting to 0 makes the next click request page "1".
		curPage = 0;
		bHasDownBtn = false;
		while(rankList.Count != 0){
			rankList.RemoveItem(rankList.Count-1, true);
		}
		
		SpriteText spriteText = null;
		if(playerScoreInfo_rank){
			spriteText = playerScoreInfo_rank.gameObject.GetComponentInChildren(typeof(SpriteText)) as SpriteText;
			spriteText.Text = string.Empty;
		}
		if(playerScoreInfo_no){
			spriteText = playerScoreInfo_no.gameObject.GetComponentInChildren(typeof(SpriteText)) as SpriteText;
			spriteText.Text = string.Empty;
		}
		if(playerScoreInfo_name){
			spriteText = playerScoreInfo_name.gameObject.GetComponentInChildren(typeof(SpriteText)) as SpriteText;
			spriteText.Text = string.Empty;
		}
		if(playerScoreInfo_time){
			spriteText = playerScoreInfo_time.gameObject.GetComponentInChildren(typeof(SpriteText)) as SpriteText;
			spriteText.Text = string.Empty;
		}
	}
	
	//点击加载按钮
	public void clickMoreDownBtn(){
		if(!bHasDownBtn){
			return;
		}
		// Only a click whose selected item is the last item, the "more" item, requests another
		// page.
		if(rankList.SelectedItem.Index != (rankList.Count-1)){
			return;
		}

		curPage++;
		LeaderboardController.instance.GetNewData("" + curPage);
	}
	
	
	/// <summary>
	/// Splits, trims and drops empty pieces, so "3  123 Bob" yields three words even with the
	/// double space.
	/// </summary>
	private List<string> splitStringWithChar(string txt, char c){
		string[] temp = txt.Split(c);
		List<string> result = new List<string>();
		for(int i=0;i<temp.Length;++i){
			string word = temp[i].Trim();
			if(word == string.Empty){
				continue;
			}
			result.Add(word);
		}
		return result;
	}

	public void displayPlayerScoreInfo(string txt){
		
		if(txt == string.Empty){
			return;
		}
		
		
		List<string> list = splitStringWithChar(txt, ' ');
		
		// Input with any other word count, such as a name containing a space, leaves the labels
		// unchanged; for "3 123 Bob 12:30 2" the rank label reads "3(2)".
		if(list.Count != 5){//rank, no, name, time, lunci
			return;
		}
		
		if(playerScoreInfo_rank){
			SpriteText spriteText = playerScoreInfo_rank.gameObject.GetComponentInChildren(typeof(SpriteText)) as SpriteText;
			spriteText.Text = list[0]+"("+list[4]+")";
		}
		
		if(playerScoreInfo_no){
			SpriteText spriteText = playerScoreInfo_no.gameObject.GetComponentInChildren(typeof(SpriteText)) as SpriteText;
			spriteText.Text = list[1];
		}
		
		if(playerScoreInfo_name){
			SpriteText spriteText = playerScoreInfo_name.gameObject.GetComponentInChildren(typeof(SpriteText)) as SpriteText;
			spriteText.Text = list[2];
		}
		
		if(playerScoreInfo_time){
			SpriteText spriteText = playerScoreInfo_time.gameObject.GetComponentInChildren(typeof(SpriteText)) as SpriteText;
			spriteText.Text = list[3];
		}
	}
	
	public ExtendScrollList rankList;

	private int		MAX_LINES = 200;
}
