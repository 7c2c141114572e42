/*
 * Base order holding the item names still wanted, raw in ingredients and cooked in cooked, with
 * timing, sprite and paradrop-chain links; subclass constructors fill it in.
 */
using System.Collections.Generic;

public class Order
{
	public enum OrderSize { small, medium, large }

	public List<string> ingredients;
	public List<string> cooked;
	public string orderType = "food";
	public float waitTime;
	public int orderSpriteIndex;
	public int orderSpriteIndexWithLuggage;
	public float luggageProbability;
	public int chainedAmount;
	public List<Order> childOrders = new List<Order>();
	public Order parentOrder;
	public Passenger passenger;
	public bool ready;
	public OrderSize orderSize;

	/// <summary>
	/// The copy gets its own item lists and no children, while parentOrder and passenger stay
	/// shared with the original.
	/// </summary>
	public Order Copy() {
		Order copy = (Order) MemberwiseClone();
		copy.ingredients = new List<string>(ingredients);
		copy.cooked = new List<string>(cooked);
		copy.childOrders = new List<Order>();
		return copy;
	}
}
