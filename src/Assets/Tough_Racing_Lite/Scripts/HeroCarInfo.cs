/*
 * Holds the shop data for one car on top of the shared rank, price and name fields, and derives
 * the car's speed tuning from its rank. The flags and ammo are plain storage with no checks.
 * MinSpeed, MaxSpeed, AccelIncrement and DecelIncrement are filled by SetupCar from Rank, so Rank
 * must be set before SetupCar is called. Until then the four values stay at whatever they held
 * before, which is zero on a new object.
 */
using UnityEngine;

public class HeroCarInfo : AbstractShopItemInfo {
		
	private bool regular_;
	private int ammo_;
	private int acceleration_;
	private int deceleration_;
	private bool first_;
	private bool last_;
	private bool equipped_;
	private bool selected_;
	private float minSpeed_;
	private float maxSpeed_;
	private float accelIncrement_;
	private float decelIncrement_;
	
	public bool Regular{
		get{
			return regular_;
		}
		set{
			regular_ = value;
		}
	}
	public int Ammo{
		get{
			return ammo_;
		}
		set{
			ammo_ = value;
		}
	}
	public int Acceleration{
		get{
			return acceleration_;
		}
		set{
			acceleration_ = value;
		}
	}
	public int Deceleration{
		get{
			return deceleration_;
		}
		set{
			deceleration_ = value;
		}
	}
	public bool First{
		get{
			return first_;
		}
		set{
			first_ = value;
		}
	}
	public bool Last{
		get{
			return last_;
		}
		set{
			last_ = value;
		}
	}
	public bool Equipped{
		get{
			return equipped_;
		}
		set{
			equipped_ = value;
		}
	}
	public bool Selected{
		get{
			return selected_;
		}
		set{
			selected_ = value;
		}
	}
		public float MinSpeed{
		get{
			return minSpeed_;
		}
		set{
			minSpeed_ = value;
		}
	}
	public float MaxSpeed{
		get{
			return maxSpeed_;
		}
		set{
			maxSpeed_ = value;
		}
	}
	public float AccelIncrement{
		get{
			return accelIncrement_;
		}
		set{
			accelIncrement_ = value;
		}
	}
	public float DecelIncrement{
		get{
			return decelIncrement_;
		}
		set{
			decelIncrement_ = value;
		}
	}
	
	/// <summary>
	/// Selects fixed tuning for Rank 0 through 7. MinSpeed is 500 for every rank, and MaxSpeed
	/// grows by 50 per rank, so rank 3 gives 1000 + 3 * 50 = 1150. The acceleration and
	/// deceleration increments rise unevenly (7 to 13 and 12 to 27), so each rank lists them rather
	/// than computing them. A Rank outside 0 to 7 leaves all four values unchanged.
	/// </summary>
	public void SetupCar(){
		if (Rank == 0){
				MinSpeed = 500f;
				MaxSpeed = 1000f;
				AccelIncrement = 7f;
			DecelIncrement = 12f;
		} else if (Rank == 1){
				MinSpeed = 500f;
				MaxSpeed = 1050f;
				AccelIncrement = 8f;
			DecelIncrement = 15f;
		} else if (Rank == 2){
				MinSpeed = 500f;
				MaxSpeed = 1100f;
				AccelIncrement = 9f;
			DecelIncrement = 17f;
		} else if (Rank == 3){
				MinSpeed = 500f;
				MaxSpeed = 1150f;
				AccelIncrement = 9f;
			DecelIncrement = 18f;
		} else if (Rank == 4){
				MinSpeed = 500f;
				MaxSpeed = 1200f;
				AccelIncrement = 10f;
			DecelIncrement = 20f;
		} else if (Rank == 5){
				MinSpeed = 500f;
				MaxSpeed = 1250f;
				AccelIncrement = 11f;
			DecelIncrement = 23f;
		} else if (Rank == 6){
				MinSpeed = 500f;
				MaxSpeed = 1300f;
				AccelIncrement = 12f;
			DecelIncrement = 25f;
		} else if (Rank == 7){
				MinSpeed = 500f;
				MaxSpeed = 1350f;
				AccelIncrement = 13f;
			DecelIncrement = 27f;
		}
		
	}
}
