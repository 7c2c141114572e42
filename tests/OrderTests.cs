using Xunit;

public class OrderTests {
	[Fact]
	public void LevelThreeFillsItsOrderPoolsAndCopiesAreIndependent() {
		Settings.Level level = new Settings.Level(3);
		Assert.Equal(new[] { "CoffeeAndJuice", "IceCreamAndCoffee", "JuiceAndIceCream", "JuiceAndJuice", "Juice" }, System.Array.ConvertAll(level.smallOrders, o => o.GetType().Name));
		Assert.Equal(new[] { "IceCreamAndIceCreamAndIceCream", "JuiceAndJuiceAndCoffee", "IceCreamAndIceCream" }, System.Array.ConvertAll(level.largeOrders, o => o.GetType().Name));

		Order original = level.largeOrders[0];
		original.childOrders.Add(new Coffee());
		Order copy = original.Copy();
		copy.ingredients.Add("Extra");
		copy.childOrders[0].cooked.Add("Extra");
		copy.childOrders.Add(new Juice());
		Assert.DoesNotContain("Extra", original.ingredients);
		Assert.DoesNotContain("Extra", original.childOrders[0].cooked);
		Assert.Single(original.childOrders);
		Assert.Same(copy, copy.childOrders[0].parentOrder);
	}
}
