/*
 * Converts level data to and from a flat byte stream. Writers append fields to a List<byte>
 * through AddToData and the Add helpers. Readers take the byte array plus a cursor passed by ref,
 * and each Get helper reads at the cursor and moves it past the field, so reads must follow
 * exactly the order of the writes. Multi-byte values go through BitConverter and so use the
 * machine's byte order. The group loaders check a seven-character UTF-8 tag before each record and
 * return null on a mismatch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SpriteTile{
public class SpriteFile{
	/// <summary>
	/// Current level format version; LoadGroupSets takes a version argument and switches layout
	/// below 3.
	/// </summary>
	public static int LEVELVERSION = 3;
	
	/// <summary>
	/// Dispatches on the exact runtime type, so subclasses match no branch and unlisted types
	/// append nothing; a null argument throws at GetType. Strings are written as raw UTF-8 with no
	/// length prefix, so a reader must already know the length, as the seven-byte tag reads do.
	/// </summary>
	public static void AddToData(List<byte> bytes, object data){
		if(data.GetType() == typeof(string)){
			bytes.AddRange(Encoding.UTF8.GetBytes(Convert.ToString(data)));
		}
		else if(data.GetType() == typeof(int)){
			AddInt(bytes, Convert.ToInt32(data));
		}
		else if(data.GetType() == typeof(float)){
			AddFloat(bytes, Convert.ToSingle(data));
		}
		else if(data.GetType() == typeof(bool)){
			AddBool(bytes, Convert.ToBoolean(data));
		}
		else if(data.GetType() == typeof(Color32)){
			Color32 data32 = (Color32)data;
			bytes.Add(data32.r);
			bytes.Add(data32.g);
			bytes.Add(data32.b);
			bytes.Add(data32.a);
		}
		else if(data.GetType() == typeof(LayerData)){
			LayerData levelData = (data as LayerData);

			// The LayerData header is 32 bytes: two tile-size floats, the scroll position
			// truncated to two ints, preview size, z position, the lock flag as an int, and the
			// border, followed by the map block.
			AddFloat(bytes, levelData.tileSize.x);
			AddFloat(bytes, levelData.tileSize.y);
			AddInt(bytes, (int)levelData.scrollPos.x);
			AddInt(bytes, (int)levelData.scrollPos.y);
			AddInt(bytes, levelData.previewSize);
			AddFloat(bytes, levelData.zPosition);
			AddInt(bytes, Convert.ToInt32(levelData.layerLock));
			AddInt(bytes, levelData.addBorder);

			AddMapData(bytes, levelData.mapData);
		}
		else if(data.GetType() == typeof(SpriteGroupData)){
			List<SpriteGroup> groupTileSets = (data as SpriteGroupData).spriteGroups;

			// Layout is the group count, then for each group its tile count, four bytes per tile,
			// the map block and two tile-size floats; set and tile are cast to short, so larger
			// values wrap.
			AddInt(bytes, groupTileSets.Count);

			for(int i = 0; i < groupTileSets.Count; i++){
				List<TileInfo> groupTileSet = groupTileSets[i].tileNumbers;

				AddInt(bytes, groupTileSet.Count);

				for(int j = 0; j < groupTileSet.Count; j++){
					AddShort(bytes, (short)groupTileSet[j].set);
					AddShort(bytes, (short)groupTileSet[j].tile);
				}

				AddMapData(bytes, groupTileSets[i].mapData);
				AddFloat(bytes, groupTileSets[i].tileSize.x);
				AddFloat(bytes, groupTileSets[i].tileSize.y);
			}
		}
		else if(data.GetType() == typeof(RandomGroupData)){
			List<List<TileInfo>> randomData = (data as RandomGroupData).randomGroups;

			AddInt(bytes, randomData.Count);

			for(int i = 0; i < randomData.Count; i++){
				List<TileInfo> rGroup = randomData[i];
				AddInt(bytes, rGroup.Count);
				for(int j = 0; j < rGroup.Count; j++){
					AddShort(bytes, (short)rGroup[j].set);
					AddShort(bytes, (short)rGroup[j].tile);
				}
			}
		}
		else if(data.GetType() == typeof(TerrainGroupData)){
			List<TerrainGroup> tGroups = (data as TerrainGroupData).terrainGroups;
			// Each group is one active byte and a permutation count, then for each permutation its
			// length and four bytes per tile.
			AddInt(bytes, tGroups.Count);
			for(int i = 0; i < tGroups.Count; i++){
				AddBool(bytes, tGroups[i].active);
				int tPermutations = tGroups[i].tileNumbers.Count;
				AddInt(bytes, tPermutations);
				for(int j = 0; j < tPermutations; j++){
					TileInfo[] tInfo = tGroups[i].tileNumbers[j];
					AddInt(bytes, tInfo.Length);
					for(int k = 0; k < tInfo.Length; k++){
						AddShort(bytes, (short)tInfo[k].set);
						AddShort(bytes, (short)tInfo[k].tile);
					}
				}
			}
		}
		else if(data.GetType() == typeof(Bookmark[])){
			Bookmark[] bms = (data as Bookmark[]);
			// Each bookmark takes 13 bytes: two scroll floats, an int zoom and a one-byte flag.
			AddInt(bytes, bms.Length);
			for(int i = 0; i < bms.Length; i++){
				AddFloat(bytes, bms[i].scrollPos.x);
				AddFloat(bytes, bms[i].scrollPos.y);
				AddInt(bytes, bms[i].zoom);
				AddBool(bytes, bms[i].defined);
			}
		}
		else if(data.GetType() == typeof(List<int>)){
			List<int> intList = data as List<int>;
			AddInt(bytes, intList.Count);
			for(int i = 0; i < intList.Count; i++){
				AddInt(bytes, intList[i]);
			}
		}
	}

	/// <summary>
	/// Keeps only the map data of each set. The tile list is skipped at four bytes per entry.
	/// Before version 3 the trailing data is skipped as a width-by-height block of four-byte
	/// values; from version 3 it is skipped as eight bytes, the size of the two tile-size floats.
	/// Example: a set with 5 tiles skips 20 bytes first. A missing grpdata tag returns null and
	/// discards the sets already read.
	/// </summary>
	public static List<List<MapData>> LoadGroupSets(byte[] bytes, ref int fIdx, int version){
		int groupCount = GetInt(bytes, ref fIdx);

		List<List<MapData>> groupSets = new List<List<MapData>>(groupCount);

		for(int i = 0; i < groupCount; i++){

			if(GetString(bytes, ref fIdx, 7) != "grpdata"){
				return null;
			}

			int setCount = GetInt(bytes, ref fIdx);
			List<MapData> groupSet = new List<MapData>(setCount);

			for(int j = 0; j < setCount; j++){
				int setLength = GetInt(bytes, ref fIdx); 
				fIdx += setLength * 4;

				groupSet.Add(GetMapData(bytes, ref fIdx));
				if(version < 3){
					int mWidth = GetInt(bytes, ref fIdx);
					int mHeight = GetInt(bytes, ref fIdx);
					fIdx += (mWidth * mHeight * 4);
				}else{
					fIdx += 8;
				}

			}

			groupSets.Add(groupSet);
		}
		return groupSets;
	}
	
	public static List<RandomGroupData> LoadRandomGroups(byte[] bytes, ref int fIdx){
		int gridCounter = GetInt(bytes, ref fIdx);
		List<RandomGroupData> randomGroups = new List<RandomGroupData>(gridCounter);
		for(int i = 0; i < gridCounter; i++){
			if(GetString(bytes, ref fIdx, 7) != "rnddata"){
				return null;
			}
			
			int groupCount = GetInt(bytes, ref fIdx);
			List<List<TileInfo>> groupedTiles = new List<List<TileInfo>>(groupCount);
			
			for(int j = 0; j < groupCount; j++){
				int subCount = GetInt(bytes, ref fIdx);
				List<TileInfo> subGroup = new List<TileInfo>(subCount);
				
				for(int k = 0; k < subCount; k++){
					// Arguments are evaluated left to right, so set is read before tile, the order
					// AddToData writes them.
					subGroup.Add(new TileInfo(GetShort(bytes, ref fIdx), GetShort(bytes, ref fIdx)));
				}
				groupedTiles.Add(subGroup);
			}
			
			randomGroups.Add(new RandomGroupData(groupedTiles));
		}
		return randomGroups;
	}
	
	/// <summary>
	/// Reads the layout that AddToData writes for TerrainGroupData, with a terdata tag before each
	/// record. TerrainGroup logs an error for any permutation whose length is not 13.
	/// </summary>
	public static List<TerrainGroupData> LoadTerrainGroups(byte[] bytes, ref int fIdx){
		int gridCounter = GetInt(bytes, ref fIdx);
		List<TerrainGroupData> tGroups = new List<TerrainGroupData>(gridCounter);
		for(int i = 0; i < gridCounter; i++){
			if(GetString(bytes, ref fIdx, 7) != "terdata"){
				return null;
			}
			
			int groupCount = GetInt(bytes, ref fIdx);
			List<TerrainGroup> terrainGroups = new List<TerrainGroup>(groupCount);
			
			for(int j = 0; j < groupCount; j++){
				bool tActive = GetBool(bytes, ref fIdx);
				
				int permutationCount = GetInt(bytes, ref fIdx);
				List<TileInfo[]> groupedTiles = new List<TileInfo[]>(permutationCount);
				
				for(int k = 0; k < permutationCount; k++){
					int subCount = GetInt(bytes, ref fIdx);
					TileInfo[] subGroup = new TileInfo[subCount];
					
					for(int l = 0; l < subCount; l++){
						subGroup[l] = new TileInfo(GetShort(bytes, ref fIdx), GetShort(bytes, ref fIdx));
					}
					groupedTiles.Add(subGroup);
				}
				terrainGroups.Add(new TerrainGroup(groupedTiles, tActive));
			}
			tGroups.Add(new TerrainGroupData(terrainGroups));
		}
		return tGroups;
	}

	/// <summary>
	/// Writes width and height, then each cell row by row from y = 0 as 7 bytes: map short, info
	/// ushort, order short and trigger byte. Example: a 3 by 2 map takes 8 + 6 * 7 = 50 bytes.
	/// </summary>
	static void AddMapData(List<byte> bytes, MapData bData){
		AddInt(bytes, bData.mapSize.x);
		AddInt(bytes, bData.mapSize.y);

		int mWidth = bData.mapSize.x;
		for(int y = 0; y < bData.mapSize.y; y++){
			for(int x = 0; x < mWidth; x++){
				int idx = x + y * mWidth;
				AddShort(bytes, bData.map[idx]);
				AddUshort(bytes, bData.info[idx]);
				AddShort(bytes, bData.orderData[idx]);
				AddByte(bytes, bData.triggerData[idx]);
			}
		}
	}

	static void AddByte(List<byte> bytes, byte b){
		bytes.Add(b);
	}

	static void AddInt(List<byte> bytes, int i){
		bytes.AddRange(BitConverter.GetBytes(i));
	}

	static void AddFloat(List<byte> bytes, float f){
		bytes.AddRange(BitConverter.GetBytes(f));
	}

	static void AddShort(List<byte> bytes, short s){
		bytes.AddRange(BitConverter.GetBytes(s));
	}

	static void AddUshort(List<byte> bytes, ushort u){
		bytes.AddRange(BitConverter.GetBytes(u));
	}

	static void AddBool(List<byte> bytes, bool b){
		bytes.Add(Convert.ToByte(b));
	}
	/// <summary>
	/// Unlike the string branch of AddToData, writes UTF-16 bytes after an int byte count, the
	/// format that the two-argument GetString reads.
	/// </summary>
	static void AddString(List<byte> bytes, string s){
		byte[] nameData = Encoding.Unicode.GetBytes(s);

		bytes.AddRange(BitConverter.GetBytes(nameData.Length));
		bytes.AddRange(nameData);
	}

	public static MapData GetMapData(byte[] bytes, ref int fIdx){
		Int2 mapSize = new Int2(GetInt(bytes, ref fIdx), GetInt(bytes, ref fIdx));

		MapData mData = new MapData(mapSize, false);

		int mWidth = mapSize.x;
		for(int y = 0; y < mapSize.y; y++){
			for(int x = 0; x < mWidth; x++){
				int idx = x + y * mWidth;
				mData.map[idx] = GetShort(bytes, ref fIdx);
				mData.info[idx] = GetUshort(bytes, ref fIdx);
				mData.orderData[idx] = GetShort(bytes, ref fIdx);
				mData.triggerData[idx] = GetByte(bytes, ref fIdx);
			}
		}
		return mData;
	}
	
	/// <summary>
	/// Reads the same bytes as GetMapData but fills rows from the top index down, so the first
	/// stored row lands at y = height - 1.
	/// </summary>
	public static MapData GetMapDataEditor(byte[] bytes, ref int fIdx){
		Int2 mapSize = new Int2(GetInt(bytes, ref fIdx), GetInt(bytes, ref fIdx));

		MapData mData = new MapData(mapSize, false);

		int mWidth = mapSize.x;
		for(int y = mapSize.y - 1; y >= 0; y--){
			for(int x = 0; x < mWidth; x++){
				int idx = x + y * mWidth;
				mData.map[idx] = GetShort(bytes, ref fIdx);
				mData.info[idx] = GetUshort(bytes, ref fIdx);
				mData.orderData[idx] = GetShort(bytes, ref fIdx);
				mData.triggerData[idx] = GetByte(bytes, ref fIdx);
			}
		}
		return mData;
	}

	/// <summary>
	/// Reads from a separate cursor: seven tag bytes and an int. Advances tIdx by 11 and sets fIdx
	/// to that int.
	/// </summary>
	public static string GetTag(byte[] bytes, ref int tIdx, ref int fIdx){
		string tag = GetString(bytes, ref tIdx, 7);
		fIdx = GetInt(bytes, ref tIdx);
		return tag;
	}

	public static byte GetByte(byte[] bytes, ref int fIdx){
		return bytes[fIdx++];
	}

	/// <summary>
	/// BitConverter throws if fewer than four bytes remain at fIdx.
	/// </summary>
	public static int GetInt(byte[] bytes, ref int fIdx){
		int val = BitConverter.ToInt32(bytes, fIdx);
		fIdx += sizeof(int);
		return val;
	}

	public static float GetFloat(byte[] bytes, ref int fIdx){
		float val = BitConverter.ToSingle(bytes, fIdx);
		fIdx += sizeof(float);
		return val;
	}

	public static short GetShort(byte[] bytes, ref int fIdx){
		short val = BitConverter.ToInt16(bytes, fIdx);
		fIdx+= sizeof(short);
		return val;
	}

	public static ushort GetUshort(byte[] bytes, ref int fIdx){
		ushort val = BitConverter.ToUInt16(bytes, fIdx);
		fIdx+= sizeof(ushort);
		return val;
	}

	public static bool GetBool(byte[] bytes, ref int fIdx){
		// Any nonzero byte reads as true.
		return Convert.ToBoolean(bytes[fIdx++]);
	}

	/// <summary>
	/// length counts bytes, not characters.
	/// </summary>
	public static string GetString(byte[] bytes, ref int fIdx, int length){
		string msg = Encoding.UTF8.GetString(bytes, fIdx, length);
		fIdx += length;
		return msg;
	}
	
	public static string GetString(byte[] bytes, ref int fIdx){
		int length = GetInt(bytes, ref fIdx);
		string msg = Encoding.Unicode.GetString(bytes, fIdx, length);
		fIdx += length;
		return msg;
	}

	public static Color32 GetColor32(byte[] bytes, ref int fIdx){
		// Left-to-right evaluation yields r, g, b, a, matching the write order.
		return new Color32(bytes[fIdx++], bytes[fIdx++], bytes[fIdx++], bytes[fIdx++]);
	}

	/// <summary>
	/// Matches tag = "value", ignoring case and spaces around the equals sign; the lazy group stops
	/// at the first closing quote. Example: with tag name, the line name = "a" b="c" gives
	/// matchString a and returns true.
	/// </summary>
	public static bool MatchTag(string line, string tag, ref string matchString){
		Match regMatch = Regex.Match(line, tag + "\\s*=\\s*\"(.*?)\"", RegexOptions.IgnoreCase);
		matchString = regMatch.Groups[1].ToString();
		return regMatch.Success;
	}
}
}
