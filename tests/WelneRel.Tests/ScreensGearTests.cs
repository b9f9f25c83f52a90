/*
 * Covers the gear store's shop, closet, deliveries, stylist and juice shop, starting from a
 * finished player on the Places map. Where a test needs owned gear, FormsHost.OnPlaces runs shop
 * and collect actions on the server before the restart. Each step taps by text, x:Name or image,
 * waits with RunUntil on the shown fragment or popup, then checks resources and gear values
 * through their paths.
 */
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms;
using WelneRel.Forms.Views;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// The gear store: GearView from its place on the map with its shop, closet and
	/// deliveries tabs, the closet item's popups, the closet's filters and locked slot,
	/// the stylist, and the juice shop.
	/// </summary>
	public class ScreensGearTests
	{
		/// <summary>
		/// A full path to the sneakers' inventory element. It serves as a value path, and with
		/// ".Collect" appended it names a server action.
		/// </summary>
		const string Sneakers = "MELTANIALife.Player.System.Gear.Inventory.Sneakers";

		[Fact]
		public void GearBoughtInTheShopIsDeliveredToTheCloset()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("Gear");
			host.RunUntil(() => host.Fragment is GearView && host.Describe().Contains("SNEAKERS"));
			// The shop lists the sneakers at a price of 100.
			Assert.Contains("label: 100", host.Describe());

			// The shop card opens the item; buying it pays its cost and goes back to the shop.
			host.Tap("(Button)");
			// The detail view is awaited until it shows the Swagger benefit.
			host.RunUntil(() => host.Fragment is GearShopItemDetailView && host.Describe().Contains("Swagger"));
			host.Tap("BUY 100");
			host.RunUntil(() => host.Fragment is GearView);
			// The checking account holds 400 after the 100 has been paid.
			Assert.Equal(400, host.Value("Player.Resources.CheckingAccount").ToInt());

			host.Tap("Closet");
			host.Tap("SHOES");
			// An item that is bought but not yet collected shows in the closet with COLLECT.
			host.RunUntil(() => host.Describe().Contains("SNEAKERS") && host.Describe().Contains("COLLECT"));
			host.Tap("Deliveries");
			host.RunUntil(() => host.Describe().Contains("DELIVERY: COMPLETE"));
			host.Tap("COLLECT");
			// "Done".Equals is used so that a null or missing value fails the wait instead of
			// throwing.
			host.RunUntil(() => "Done".Equals(host.Value(Sneakers + ".Status")));
		}

		[Fact]
		public void ClosetItemIsEquippedUpgradedAndFlipped()
		{
			// The sneakers are bought and collected on the server before the restart, so the
			// closet already holds them.
			using var host = FormsHost.OnPlaces("MELTANIALife.Game.Systems.Gear.Shop.Sneakers.Buy", Sneakers + ".Collect");
			host.Tap("Gear");
			host.RunUntil(() => host.Fragment is GearView);
			host.Tap("Closet");
			host.Tap("SHOES");
			// FLIP appears only on a collected item's card, so the card is ready for the taps
			// below.
			host.RunUntil(() => host.Describe().Contains("FLIP"));
			host.Tap("EQUIP");
			host.RunUntil(() => host.Describe().Contains("EQUIPPED"));
			Assert.Equal(1, host.Value(Sneakers + ".EquipActiveSlotStatus").ToInt());

			// The card turns over to its benefits and back.
			host.Tap("BENEFITS");
			// Find counts the drawn views. The same BENEFITS button switches between
			// ClosetDetailsView and ClosetNormalView.
			host.RunUntil(() => host.Find<ClosetDetailsView>().Count == 1 && host.Describe().Contains("Swagger"));
			host.Tap("BENEFITS");
			host.RunUntil(() => host.Find<ClosetNormalView>().Count == 1);

			host.Tap("UPGRADE");
			// The upgrade popup is awaited until it shows 8, the Swagger value that the item has
			// after UPGRADE ITEM.
			host.RunUntil(() => host.Popup is GearUpgradeItemView && host.Describe().Contains("label: 8"));
			host.Tap("UPGRADE ITEM");
			host.RunUntil(() => host.Popup == null);
			Assert.Equal(8, host.Value(Sneakers + ".Benefits.Swagger").ToInt());
			// The upgrade uses up the Threads, leaving 0.
			Assert.Equal(0, host.Value("Player.Resources.Threads").ToInt());

			host.Tap("FLIP");
			host.RunUntil(() => host.Popup is GearFlipItemView);
			host.Tap("FLIP ITEM");
			// Flipping removes the sneakers from the closet, and the player then holds 10 Threads.
			host.RunUntil(() => host.Popup == null && !host.Describe().Contains("SNEAKERS"));
			Assert.Equal(10, host.Value("Player.Resources.Threads").ToInt());
		}

		[Fact]
		public void ClosetFilterShowsOnlyItsType()
		{
			// Both items are bought but not collected, one shoe and one tee.
			using var host = FormsHost.OnPlaces("MELTANIALife.Game.Systems.Gear.Shop.Sneakers.Buy", "MELTANIALife.Game.Systems.Gear.Shop.Tee.Buy");
			host.Tap("Gear");
			host.RunUntil(() => host.Fragment is GearView);
			host.Tap("Closet");
			// The closet opens with TEE shown and SNEAKERS hidden. Tapping SHOES swaps which of
			// the two appears.
			host.RunUntil(() => host.Describe().Contains("label: TEE"));
			Assert.DoesNotContain("SNEAKERS", host.Describe());
			host.Tap("SHOES");
			host.RunUntil(() => host.Describe().Contains("label: SNEAKERS") && !host.Describe().Contains("label: TEE"));
		}

		[Fact]
		public void LockedSlotTapRunsItsAction()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("Gear");
			host.RunUntil(() => host.Fragment is GearView);
			host.Tap("Closet");
			// Describe prints the locked slot as "<GearSlotLocked>", its image name, which Tap
			// then matches.
			host.RunUntil(() => host.Describe().Contains("<GearSlotLocked>"));
			host.Tap("GearSlotLocked");
			// The wait holds once slot 4's Locked value is 0 and its locked image is gone.
			host.RunUntil(() => host.Value("MELTANIALife.Player.System.Gear.EquipSlot4.Locked").ToInt() == 0 && !host.Describe().Contains("<GearSlotLocked>"));
			Assert.Equal(0, host.Value("Player.Resources.Threads").ToInt());
		}

		[Fact]
		public void StylistShowsTheClosetAgain()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("Gear");
			host.RunUntil(() => host.Fragment is GearView);
			// The current GearView is kept so the wait below can require a new instance after VIEW
			// MY CLOSET.
			var gear = host.Fragment;
			host.Tap("BizTeam");
			host.RunUntil(() => host.Describe().Contains("VIEW MY CLOSET"));
			Assert.Contains("STYLIST", host.Describe());
			host.Tap("VIEW MY CLOSET");
			host.RunUntil(() => host.Fragment is GearView && host.Fragment != gear && !host.Describe().Contains("VIEW MY CLOSET"));
		}

		[Fact]
		public void JuiceShopShowsItsOffersAndAnUnpaidPurchaseGivesNothing()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("Purchase");
			host.RunUntil(() => host.Popup is ShopView && host.Describe().Contains("JUICE PACK"));
			host.Tap("BUY $4.99");
			// Read right after the tap's 200 ms run, Juice must be 10 after the unpaid buy.
			Assert.Equal(10, host.Value("Player.Resources.Juice").ToInt());
			host.Tap("SEE MORE");
			// SEE MORE opens the item's detail popup, which shows 50.
			host.RunUntil(() => host.Popup is ShopItemDetailView && host.Describe().Contains("label: 50"));
		}
	}
}
