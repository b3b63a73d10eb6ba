/*
 * Pet definition whose init loads the text table "pet" plus id+1 through MyTools.loadTxt, so id 0
 * reads pet1. It then rebuilds dataPetLv with one DataPet per data row. The list is cleared first,
 * so calling init again reloads the table without duplicating rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class DataPetBase   {
	public int id;
	public string name;
	public int priceType;
	public int priceValue;
	public string infor;
	public string character;
	public int zhang;
	public int guan;
	public string unlockInfor;
	public List<DataPet> dataPetLv = new List<DataPet>();

	public void init() {
		loadDataPet(MyTools.loadTxt("pet" + (id + 1)));
	}

	// 第一行为表头，从第二行开始读取每级数据
	private void loadDataPet(string[] lines) {
		dataPetLv.Clear();
		for (int i = 1; i < lines.Length; i++) {
			// Columns are tab-separated: level, price types and values as comma lists, skill type,
			// cooldown, buff time, then passive type and value pairs in columns 6 to 9. A row with
			// fewer than ten columns throws.
			string[] cols = lines[i].Trim().Split('\t');
			DataPet pet = new DataPet();
			pet.lv = int.Parse(cols[0]);
			pet.upgradPriceType = cols[1].Split(',');
			pet.upgradPriceValue = cols[2].Split(',');
			pet.skillType = int.Parse(cols[3]);
			// InvariantCulture makes "0.5" parse the same on devices whose locale uses a comma as
			// the decimal mark.
			pet.cdTime = float.Parse(cols[4], CultureInfo.InvariantCulture);
			pet.buffTime = float.Parse(cols[5], CultureInfo.InvariantCulture);
			pet.passiveSkillType = new string[2];
			pet.skillValues = new float[2];
			pet.passiveSkillType[0] = cols[6];
			pet.passiveSkillType[1] = cols[8];
			pet.skillValues[0] = float.Parse(cols[7], CultureInfo.InvariantCulture);
			pet.skillValues[1] = float.Parse(cols[9], CultureInfo.InvariantCulture);
			dataPetLv.Add(pet);
		}
	}
}
