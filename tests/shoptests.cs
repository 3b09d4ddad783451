/*
 * Opens the shop scene on a prepared save and checks the item plates, the confirm window, how
 * store purchases reach stock, and the stock caps for each item. shop() seeds two maseki and a
 * store price before opening the scene. away() moves between shop and help through the scene menu.
 * The purchase tests show that each scene change is the point where a pending purchase gets
 * applied.
 */
using System;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class shoptests : gametest
{
	static savedata save { get { return scenemanager.readrecord(); } }

	static void shop()
	{
		presave(d => {
			d.m_stockitem.setValue(stockitemid.maseki, 2);
			d.m_gamesetting.flag.set(settingflag.flagval.firstplay);
		});
		// Without this price the store row falls back to its coin price, as the second test shows.
		StoreInfo.m_prices["item_maseki5"] = "¥480";
		play("shop", sceneid.shop);
	}

	static string text(Transform plate, string child)
	{
		return plate.Find(child).GetComponent<Text>().text;
	}

	/// <summary>
	/// Leaves for the help scene, and back, through the scene menu.
	/// </summary>
	static void away(sceneid to)
	{
		// Child 5 of the scene menu leads to help and child 3 leads to the shop.
		GameObject.Find("scenebutton(Clone)").transform.GetChild(to == sceneid.help ? 5 : 3).GetComponent<Button>().onClick.Invoke();
		Assert.True(host.until(() => host.settled(to)));
	}

	[Fact]
	public void the_plates_show_the_shop_rows_and_a_plate_opens_the_confirm_window_on_its_item()
	{
		shop();
		Transform list = GameObject.Find("itemlist").transform;
		Assert.Equal(6, list.childCount);
		Transform barrier = list.GetChild(0);
		Assert.Equal("バリア", text(barrier, "itemname"));
		Assert.Equal("500", text(barrier, "price"));
		Assert.Equal("priceicon0", barrier.Find("price/mark").GetComponent<Image>().sprite.name);
		Assert.Equal("　", text(barrier, "itemnum"));
		Transform stones = list.GetChild(4);
		Assert.Equal("¥480", text(stones, "price"));
		Assert.Equal("priceicon1", stones.Find("price/mark").GetComponent<Image>().sprite.name);
		Assert.Equal("5個セット", text(stones, "itemnum"));
		Assert.Equal("Sprites/shop/item_maseki5", stones.Find("icon").GetComponent<Image>().sprite.name);
		Assert.Null(GameObject.Find("confirmwindow"));

		// Invoking the stones plate must create the confirm window, which was absent just before.
		stones.GetComponent<Button>().onClick.Invoke();
		Transform texts = GameObject.Find("confirmwindow/contents/confirmtext").transform;
		Assert.Equal("魔石　5個セット", text(texts, "confirmname"));
		Assert.Equal("¥480", text(texts, "confirmprice"));
		Assert.Equal("所持数 2", text(texts, "confirmstock"));
	}

	[Fact]
	public void before_the_store_is_ready_a_store_item_shows_its_coin_price()
	{
		presave(d => d.m_gamesetting.flag.set(settingflag.flagval.firstplay));
		play("help", sceneid.help);
		// The flag is cleared while still in help, so the shop is built as if the store were not
		// ready.
		WelrenoStoreScript.instance.isInitSoomla = false;
		away(sceneid.shop);

		Transform stones = GameObject.Find("itemlist").transform.GetChild(4);
		Assert.Equal("500", text(stones, "price"));
		Assert.Equal("priceicon1", stones.Find("price/mark").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void a_confirmed_store_purchase_is_added_to_stock_once_at_the_next_scene_change()
	{
		shop();
		// The purchase is only held as tempPurchID until the scene changes.
		StoreEvents.OnMarketPurchase("item_maseki5");
		Assert.Equal("item_maseki5", WelrenoStoreScript.tempPurchID);
		away(sceneid.help);

		// The seeded 2 plus 5 from item_maseki5 gives 7. Going back to the shop must not add the
		// purchase a second time, and the restart shows that the total was saved.
		Assert.Equal(7, save.m_stockitem.getValue(stockitemid.maseki));
		Assert.Null(WelrenoStoreScript.tempPurchID);
		away(sceneid.shop);
		Assert.Equal(7, save.m_stockitem.getValue(stockitemid.maseki));
		restart();
		Assert.Equal(7, record.load().m_stockitem.getValue(stockitemid.maseki));
	}

	[Fact]
	public void a_purchase_with_no_shop_row_stays_pending()
	{
		shop();
		// An id with no shop row is never cleared, and stock stays at its seeded 2.
		StoreEvents.OnMarketPurchase("item_unknown");
		away(sceneid.help);

		Assert.Equal("item_unknown", WelrenoStoreScript.tempPurchID);
		Assert.Equal(2, save.m_stockitem.getValue(stockitemid.maseki));
	}

	[Fact]
	public void stock_is_capped_per_item_and_overflow_is_told_before_it_happens()
	{
		stockitem stock = new stockitem();

		// Each item has its own ceiling: the expected returns are 990 for maseki, 999 for egg and
		// 99999999 for coin.
		Assert.Equal(990, stock.addValue(stockitemid.maseki, 1000));
		Assert.Equal(999, stock.setValue(stockitemid.egg, 5000));
		Assert.Equal(99999999, stock.setValue(stockitemid.coin, 100000000));
		// maseki is already at its ceiling, so one more would overflow, while mana is still at 0.
		Assert.True(stock.checkOverflow(stockitemid.maseki, 1));
		Assert.False(stock.checkOverflow(stockitemid.mana, 1));
	}
}
