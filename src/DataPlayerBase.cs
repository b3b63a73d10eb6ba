/*
 * Character definition whose init reads the table "player" plus id+1, so id 0 reads player1. It
 * then rebuilds dataPlayerLv with one DataPlayer per data row.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataPlayerBase   {
	public int id;
	public string name;
	public int priceType;
	public string priceValue;
	public string infor;
	public string character;
	public List<DataPlayer> dataPlayerLv = new List<DataPlayer>();

	public void init() {
		loadDataPlayer(MyTools.loadTxt("player" + (id + 1)));
	}

	// 第一行为表头，从第二行开始读取每级数据
	private void loadDataPlayer(string[] lines) {
		dataPlayerLv.Clear();
		for (int i = 1; i < lines.Length; i++) {
			// Trim strips a trailing carriage return so the last column parses. All five columns
			// must be integers, because int.Parse throws on blanks or decimals.
			string[] cols = lines[i].Trim().Split('\t');
			DataPlayer player = new DataPlayer();
			player.lv = int.Parse(cols[0]);
			player.hp = int.Parse(cols[1]);
			player.att = int.Parse(cols[2]);
			player.upgradPriceType = int.Parse(cols[3]);
			player.upgradPriceValue = int.Parse(cols[4]);
			dataPlayerLv.Add(player);
		}
	}
}
