/*
 * Keeps one PlayerData per car ID in a static dictionary and advances it each frame.
 * UpdateRaceData adds elapsed time, laps and distance along the racing line, detects finishing,
 * then recomputes every car's rank and plays an overtake animation. The getters read single fields
 * and return defaults for unknown IDs. The static records data and rankData are reused as scratch
 * space rather than allocated per call.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Resources;

public class RaceSceneData
{
	private static Dictionary<ulong, PlayerData> _playerDataDictionary = new Dictionary<ulong, PlayerData>();
	
	public static bool GetPlayerData(ulong playerId, ref PlayerData data)
	{
		if ( _playerDataDictionary.ContainsKey(playerId) )
		{
			data = _playerDataDictionary[playerId];
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Adds or replaces, so the result is always true.
	/// </summary>
	public static bool SetPlayerData(ulong playerId, PlayerData data)
	{
		bool bResule = false;
		if ( _playerDataDictionary.ContainsKey(playerId) )
		{
			_playerDataDictionary[playerId] = data;
			bResule = true;
		}
		else
		{
			_playerDataDictionary.Add(playerId, data);
			bResule = true;
		}
		
		return bResule;
	}
	
	public static void RemovePlayerData(ulong playerId)
	{
		if ( _playerDataDictionary.ContainsKey(playerId) )
		{
			_playerDataDictionary.Remove(playerId);
		}
	}
	
	/// <summary>
	/// Per-update scratch: tempDic holds distance by car ID for cars still racing, and tempCarDic
	/// holds cars by their previous ranking to find who was overtaken.
	/// </summary>
	static Dictionary<int, float> tempDic = new Dictionary<int, float>();
	
	static Dictionary<int, Car> tempCarDic = new Dictionary<int, Car>();
	
	static PlayerData data = new PlayerData();
	static PlayerData rankData = new PlayerData();
	
	public static void UpdateRaceData(IRaceMode raceMode)
	{
		if (raceMode == null)
		{
			return;
		}
		tempCarDic.Clear();
		tempDic.Clear();
		for(int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); i++)
		{
			Car car = TSingleton<CarManager>.Instance.GetCarByIndex(i);
			if(null != car)
			{
				// Finished cars keep their time and are left out of tempDic.
				if(GetPlayerData((ulong)car.ID, ref data) && !data.IsFinish)
				{
					data.SpendTime += Time.deltaTime;
					Vector2 temp = car.Pos;
					
					int currentLap = data.CurLaps;
					RaceTrack.RaceWorld.Instance.RacingLine.CrossOverEdge.UpdateLapCountAndAreaIndex(temp, ref currentLap ,ref data.areaIndex);
					// Laps are clamped to 0 or more. ShowLaps never goes down and never exceeds
					// TotalLap, so with 3 laps a CurLaps of 4 still shows 3.
					data.CurLaps = currentLap > 0? currentLap : 0;
					data.ShowLaps = data.ShowLaps > data.CurLaps ? data.ShowLaps : data.CurLaps;
					data.ShowLaps = data.ShowLaps <= raceMode.TotalLap() ? data.ShowLaps : raceMode.TotalLap();
					
					// A car finishes once CurLaps exceeds TotalLap; for the hero this also calls
					// RaceOver.
					if ( data.CurLaps > raceMode.TotalLap() )
					{
						data.IsFinish = true;
						data.NormalFinish = true;
						SetPlayerData((ulong)car.ID, data);
						if(car.isHero)
						{
							raceMode.RaceOver(true);
						}
						continue;
					}
					
					float totalDistance = RaceTrack.RaceWorld.Instance.RacingLine.GetDistanceFromBeginning(temp, data.CurLaps, data.areaIndex, out data.distanceInLapFromGoal);
					data.distanceFromBeginning = totalDistance;
					data.m_Distance = totalDistance;
					
					tempDic.Add(car.ID, totalDistance);
					// Only the first car found with a given previous ranking is recorded.
					if ( tempCarDic.ContainsKey(data.Ranking) == false )
					{
						tempCarDic.Add(data.Ranking, car);
					}
					
					SetPlayerData((ulong)car.ID, data);
				}
			}
		}
		
		for ( int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); i++ )
		{
			Car car = TSingleton<CarManager>.Instance.GetCarByIndex(i);
			if( null != car )
			{
				if ( !GetPlayerData((ulong)car.ID, ref rankData) )
				{
					continue;
				}
				int OldRanking = rankData.Ranking;
				// Rank starts at the car count and drops by one for each car this one beats. A
				// finished car beats an unfinished one. Two finished cars compare SpendTime, and
				// the lower index wins a tie. Against an unfinished car, more laps wins, or more
				// distance when laps are equal. With 6 cars, beating 4 gives rank 2. Cars without
				// data still count in the starting total.
				rankData.Ranking = TSingleton<CarManager>.Instance.GetCarCount();
				
				for(int j = 0; j < TSingleton<CarManager>.Instance.GetCarCount(); j++)
				{
					Car compare = TSingleton<CarManager>.Instance.GetCarByIndex(j);
					if ( null == compare || car.ID == compare.ID )
					{
						continue;
					}
					
					if ( null != compare )
					{
						if ( !GetPlayerData((ulong)compare.ID, ref data) )
						{
							continue;
						}
						if ( rankData.IsFinish && !data.IsFinish)
						{
							rankData.Ranking -= 1;
						}
						else if ( rankData.IsFinish && data.IsFinish && rankData.SpendTime < data.SpendTime )
						{
							rankData.Ranking -= 1;
						}
						else if ( rankData.IsFinish && data.IsFinish && rankData.SpendTime == data.SpendTime && i < j )
						{
							rankData.Ranking -= 1;
						}
						else if ( !data.IsFinish && rankData.CurLaps > data.CurLaps )
						{
							rankData.Ranking -= 1;
						}
						else if ( !data.IsFinish && rankData.CurLaps == data.CurLaps && tempDic[car.ID] > tempDic[compare.ID] )
						{
							rankData.Ranking -= 1;
						}
					}
				}
				
				SetPlayerData((ulong)car.ID, rankData);
				
				// After a gain in rank, the car that held the new rank before this update is the
				// one overtaken. The clip side depends on whether that car lies to this car's
				// right on the horizontal plane.
				if(OldRanking > rankData.Ranking && tempCarDic.ContainsKey(rankData.Ranking))
				{
					Car targetCar = tempCarDic[rankData.Ranking];
					if(null != targetCar)
					{
						Vector3 diff = targetCar.transform.position - car.transform.position;
						Vector3 right = car.transform.right;
						diff.y = right.y = 0;
						if((Vector3.Dot(diff, right)>0))
						{
							car.PlayAni("beyr");
						}
						else
						{
							car.PlayAni("beyl");
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns -1 for an unknown ID; the other getters return 0 or false instead.
	/// </summary>
	public static int Rank(int carID)
	{
		PlayerData playerData = new PlayerData();
		if(GetPlayerData((ulong)carID, ref playerData))
		{
			return playerData.Ranking;
		}
		return -1;
	}
	
	public static float SpendTime(int carID)
	{
		PlayerData playerData = new PlayerData();
		if(GetPlayerData((ulong)carID, ref playerData))
		{
			return playerData.SpendTime;
		}
		return 0;
	}
	
	/// <summary>
	/// Reports NormalFinish, which only crossing the final lap sets. CarIsFinish also returns true
	/// after RaceOver's penalty finish.
	/// </summary>
	public static bool IsFinish(int carID)
	{
		PlayerData playerData = new PlayerData();
		if(GetPlayerData((ulong)carID, ref playerData))
		{
			return playerData.NormalFinish;
		}
		return false;
	}
	
	public static float CarDisance(int carID)
	{
		PlayerData playerData = new PlayerData();
		if(GetPlayerData((ulong)carID, ref playerData))
		{
			return playerData.m_Distance;
		}
		return 0;
	}


	//gui 显示左上角的圈数
	public static int CarCurrentLap(int carID)
	{

		PlayerData playerData = new PlayerData();
		if(GetPlayerData((ulong)carID, ref playerData))
		{
				return playerData.CurLaps ;

		}
		return 0;
	}
	
	//获得车辆是否冲线
	public static bool CarIsFinish(int carID)
	{
		PlayerData playerData = new PlayerData();
		if(GetPlayerData((ulong)carID, ref playerData))
		{
			return playerData.IsFinish;
		}
		return false;
	}
}
