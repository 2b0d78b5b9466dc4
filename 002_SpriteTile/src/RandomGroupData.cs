using System.Collections.Generic;

namespace SpriteTile{
/// <summary>
/// Groups of tiles that stand in for one another when a cell is filled at random.
/// </summary>
[System.Serializable]
public class RandomGroupData{
	public List<List<TileInfo>> randomGroups;

	public RandomGroupData(List<List<TileInfo>> randomGroups){
		this.randomGroups = randomGroups;
	}
}
}
