/*
 * Caches shop data: goods types, goods grouped by bus_type and then goods_id, and a purchase log
 * sorted newest first. UpdateGoodsTypeList must run before UpdateGoodsInfo, because it creates
 * infoList. SelectGoods is the item that the count, name and remove helpers act on.
 */
using System.Collections.Generic;

public static class ShopDataPool
{
    public static int SelectType = 0;
    public static Goods SelectGoods = null;
    public static int CurrentGoodsId = 0;
    static Dictionary<int, int> dicCost = new Dictionary<int, int>();

    public static List<GoodsType> typeList { get; private set; }
    public static Dictionary<int, Dictionary<int, Goods>> infoList { get; private set; }

    public static List<GoodsByLog> goodsLogList { get; private set; }

    public static void UpdateGoodsTypeList(GoodsBusinesssByLogResponse_5405 data)
    {
        typeList = data.list;
        // Reloading the types also empties the goods cache.
        infoList = new Dictionary<int, Dictionary<int, Goods>>();
    }

    public static void UpdateGoodsInfo(GoodsResponse_5401 data)
    {
        foreach (Goods info in data.list)
        {
            if (!infoList.ContainsKey(info.bus_type))
            {
                infoList[info.bus_type] = new Dictionary<int, Goods>();
            }
            if (infoList[info.bus_type].ContainsKey(info.goods_id))
            {
                infoList[info.bus_type][info.goods_id] = info;
            }
            else
            {
                infoList[info.bus_type].Add(info.goods_id, info);
            }
        }
    }

    public static Dictionary<int, Goods> GetSelectGoodsList()
    {
        // Returns null when nothing has been loaded for SelectType.
        if (infoList.ContainsKey(SelectType))
        {
            return infoList[SelectType];
        }
        return null;
    }

    public static void UpdateGoodsByLog(GoodsByLogResponse_5404 data)
    {
        goodsLogList = data.list;
        // Sorts by time, descending: the comparison returns big.time minus small.time, so an entry
        // with a larger time sorts before one with a smaller time.
        goodsLogList.Sort(delegate(GoodsByLog small, GoodsByLog big)
        {
            return big.time - small.time;
        });
    }

    public static void UpdateGoodsNum(int id, int num)
    {
        // Only the selected goods is updated; any other id is ignored.
        if (SelectGoods != null && SelectGoods.goods_id == id)
        {
            SelectGoods.count = num;
        }
    }

    public static string GetGoodsName(int id)
    {
        if (SelectGoods != null && SelectGoods.goods_id == id)
        {
            return SelectGoods.goods_name;
        }
        else
        {
            return string.Empty;
        }
    }

    public static void RemoveGoods(int id)
    {
        if (SelectGoods != null && SelectGoods.goods_id == id)
        {
            // Removes the goods from the group for the selected goods' bus_type, then clears the
            // selection.
            infoList[SelectGoods.bus_type].Remove(id);
            SelectGoods = null;
        }
    }
}
