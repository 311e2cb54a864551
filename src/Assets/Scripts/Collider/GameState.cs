/*
 * Keeps best scores in a static GameSettings shared by every GameState instance and persists them
 * to gameInfo.dat in the persistent data path. The file holds a header string and a count, then
 * for each entry a presence flag followed by level, height and time in ticks. Load writes a file
 * first if none exists. It replaces the shared settings only when the header matches and the count
 * is not negative.
 */
using UnityEngine;
using System.IO;


public class GameState {
	public static GameSettings _gs=new GameSettings();
	private const string SaveHeader="BestScores";
	
	public BestScore[] BestScores{
		get{
			return _gs.BestScores;
		}
		set{
			_gs.BestScores=value;
		}
	}
	
	public GameState(){
		
		// Each new instance resets the shared array to three empty slots, so construct it before
		// calling Load.
		BestScores = new BestScore[3];
		
	}
	
	public void Save(){
		BestScore[] scores=_gs.BestScores ?? new BestScore[0];
		using(BinaryWriter writer=new BinaryWriter(File.Create(Application.persistentDataPath+"/gameInfo.dat"))){
			writer.Write(SaveHeader);
			writer.Write(scores.Length);
			foreach(BestScore bs in scores){
				writer.Write(bs!=null);
				if(bs!=null){
					writer.Write(bs.Level);
					writer.Write(bs.Height);
					writer.Write(bs.Time.Ticks);
				}
			}
		}
	}

	public bool SaveFileExists(){
		return File.Exists(Application.persistentDataPath+"/gameInfo.dat");
	}
	
	public void Load(){

		if(!File.Exists(Application.persistentDataPath+"/gameInfo.dat")){
			Save();
		}
		if(File.Exists(Application.persistentDataPath+"/gameInfo.dat")){
			try{
				using(BinaryReader reader=new BinaryReader(File.Open(Application.persistentDataPath+"/gameInfo.dat",FileMode.Open))){
					if(reader.ReadString()!=SaveHeader){
						return;
					}
					int count=reader.ReadInt32();
					if(count<0){
						return;
					}
					BestScore[] scores=new BestScore[count];
					for(int i=0;i<count;i++){
						if(reader.ReadBoolean()){
							BestScore bs=new BestScore();
							bs.Level=reader.ReadInt32();
							bs.Height=reader.ReadSingle();
							bs.Time=new System.TimeSpan(reader.ReadInt64());
							scores[i]=bs;
						}
					}
					GameSettings gs=new GameSettings();
					gs.BestScores=scores;
					_gs=gs;
				}
			}
			catch(IOException){
			}
		}
	}
}
