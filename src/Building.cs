/*
 * Models a map building that each turn takes fractional amounts of goods from a shared goods
 * manager and adds fractional output back. Subclasses register inputs and outputs through
 * AddConsumeData and AddProduceData, and supply a garnish type that Init writes to the world map.
 * The turn driver then calls RunTurn. Fractions build up per entry and only whole units move, so a
 * rate of 0.25 moves one unit every fourth turn. A shortage of any input switches the building off
 * until a later turn in which every input is covered.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Building
{
    private Vector2 _graphPos;
    private WorldMap _worldMap;
    private GoodsManager _goodsManager;
    /// <summary>
    /// Each entry keeps its own running fraction, so the same good added twice builds up in two
    /// separate totals.
    /// </summary>
    private List<Building.GoodsManagementData> _consumeData;
    private List<Building.GoodsManagementData> _produceData;
    /// <summary>
    /// Starts true, so a new building consumes and produces from its first turn.
    /// </summary>
    private bool _isRunning = true;

    public Vector2 GraphPos
    {
        get
        {
            return this._graphPos;
        }
    }

    public Building(Vector2 graphPos, WorldMap worldMap, GoodsManager goodsManager)
    {
        this._graphPos = graphPos;
        this._worldMap = worldMap;
        this._goodsManager = goodsManager;
        this._consumeData = new List<Building.GoodsManagementData>();
        this._produceData = new List<Building.GoodsManagementData>();
    }

    public virtual void Init()
    {
        // Map coordinates are truncated to ints, so a position of (3.7, 2.0) marks tile (3, 2).
        this._worldMap.SetGarnishTypeAtPoint((int)this._graphPos.x, (int)this._graphPos.y, this.GetGarnishType());
    }

    protected abstract GarnishType GetGarnishType();

    protected void AddConsumeData(HumanGood good, float consumePerTurn)
    {
        Building.GoodsManagementData goodsManagementData = new Building.GoodsManagementData();
        goodsManagementData._good = good;
        goodsManagementData._perTurn = consumePerTurn;
        this._consumeData.Add(goodsManagementData);
    }

    protected void AddProduceData(HumanGood good, float producePerTurn)
    {
        Building.GoodsManagementData goodsManagementData = new Building.GoodsManagementData();
        goodsManagementData._good = good;
        goodsManagementData._perTurn = producePerTurn;
        this._produceData.Add(goodsManagementData);
    }

    public virtual void RunTurn()
    {
        // Consumption runs first, so a building shut down this turn produces nothing, and one
        // restarted this turn produces in the same turn.
        this.ConsumeGoods();
        this.ProduceGoods();
    }

    private void ConsumeGoods()
    {
        // One good short keeps the building shut down, whatever the other goods have.
        bool isShort = false;
        foreach (Building.GoodsManagementData goodsManagementData in this._consumeData)
        {
            // While the building is stopped the owed total does not grow, but the whole units
            // already owed are tried again each turn. Example: a rate of 1.5 gives a total of 1.5
            // and a floor of 1; if one unit is in stock it is taken, leaving 0.5.
            if (this._isRunning)
                goodsManagementData._currentTotal += goodsManagementData._perTurn;
            int num = Mathf.FloorToInt(goodsManagementData._currentTotal);
            if (this._goodsManager.GetQuantityOfGood(goodsManagementData._good) >= num)
            {
                this._goodsManager.ConsumeGood(goodsManagementData._good, num);
                // Only the whole part is subtracted, and the fraction carries into later turns.
                goodsManagementData._currentTotal -= (float)num;
            }
            else
            {
                isShort = true;
                this.Shutdown();
            }
        }
        if (!isShort && !this._isRunning)
            this.Startup();
    }

    protected virtual void Shutdown()
    {
        this._isRunning = false;
    }

    protected virtual void Startup()
    {
        this._isRunning = true;
    }

    private void ProduceGoods()
    {
        if (!this._isRunning)
            return;
        foreach (Building.GoodsManagementData goodsManagementData in this._produceData)
        {
            goodsManagementData._currentTotal += goodsManagementData._perTurn;
            // Example: a rate of 0.4 gives 0.4, then 0.8, then 1.2 on the third turn, which adds
            // one good and leaves 0.2.
            int count = Mathf.FloorToInt(goodsManagementData._currentTotal);
            this._goodsManager.AddGood(goodsManagementData._good, count);
            goodsManagementData._currentTotal -= (float)count;
        }
    }

    private class GoodsManagementData
    {
        public HumanGood _good;
        public float _perTurn;
        /// <summary>
        /// Fraction carried between turns; for outputs with a non-negative rate it is left between
        /// 0 and 1 after each turn.
        /// </summary>
        public float _currentTotal;

        public GoodsManagementData()
        {
        }
    }
}
