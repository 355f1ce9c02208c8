/*
 * Builds the full set of configuration tables in two passes. The constructor asks the caller's
 * loader for one serialized buffer per table key and deserializes each table from it. ResolveRef
 * then hands every table the finished Tables object, so a table may look up any other, including
 * ones built after it. An exception from the loader or from a table constructor leaves the
 * constructor, so no partly built Tables is ever returned.
 */
namespace GameConfig
{
public class Tables
{
    public GameConfig.sys.TbAttr TbAttr {get;}
    public GameConfig.sys.TbDataRecord TbDataRecord {get;}
    public GameConfig.nodes.TbNodes TbNodes {get;}
    public GameConfig.emit.TbEmit TbEmit {get;}
    public GameConfig.orbit.TbOrbit TbOrbit {get;}
    public GameConfig.buffCnf.TbBuff TbBuff {get;}
    public GameConfig.skillCnf.TbSkill TbSkill {get;}
    public GameConfig.actor.TbActor TbActor {get;}
    public GameConfig.item.TbItem TbItem {get;}
    public GameConfig.item.TbEquip TbEquip {get;}
    public GameConfig.uicfg.TbUicfgMain TbUicfgMain {get;}
    public GameConfig.param.TbParamCfg TbParamCfg {get;}
    public GameConfig.inventory.TbInventory TbInventory {get;}
    public GameConfig.perk.TbPerk TbPerk {get;}
    public GameConfig.rdm.TbRdm TbRdm {get;}
    public GameConfig.battle.TbChapter TbChapter {get;}
    public GameConfig.battle.TbStage TbStage {get;}
    public GameConfig.battle.TbLevelUp TbLevelUp {get;}
    
    /// <summary>
    /// The loader turns a key such as "actor_tbactor" into that table's buffer. It is called once
    /// per table, eighteen times, in the order below, and each buffer is read by exactly one table
    /// constructor.
    /// </summary>
    public Tables(System.Func<string, Luban.ByteBuf> loader)
    {
        TbAttr = new GameConfig.sys.TbAttr(loader("sys_tbattr"));
        TbDataRecord = new GameConfig.sys.TbDataRecord(loader("sys_tbdatarecord"));
        TbNodes = new GameConfig.nodes.TbNodes(loader("nodes_tbnodes"));
        TbEmit = new GameConfig.emit.TbEmit(loader("emit_tbemit"));
        TbOrbit = new GameConfig.orbit.TbOrbit(loader("orbit_tborbit"));
        TbBuff = new GameConfig.buffCnf.TbBuff(loader("buffcnf_tbbuff"));
        TbSkill = new GameConfig.skillCnf.TbSkill(loader("skillcnf_tbskill"));
        TbActor = new GameConfig.actor.TbActor(loader("actor_tbactor"));
        TbItem = new GameConfig.item.TbItem(loader("item_tbitem"));
        TbEquip = new GameConfig.item.TbEquip(loader("item_tbequip"));
        TbUicfgMain = new GameConfig.uicfg.TbUicfgMain(loader("uicfg_tbuicfgmain"));
        TbParamCfg = new GameConfig.param.TbParamCfg(loader("param_tbparamcfg"));
        TbInventory = new GameConfig.inventory.TbInventory(loader("inventory_tbinventory"));
        TbPerk = new GameConfig.perk.TbPerk(loader("perk_tbperk"));
        TbRdm = new GameConfig.rdm.TbRdm(loader("rdm_tbrdm"));
        TbChapter = new GameConfig.battle.TbChapter(loader("battle_tbchapter"));
        TbStage = new GameConfig.battle.TbStage(loader("battle_tbstage"));
        TbLevelUp = new GameConfig.battle.TbLevelUp(loader("battle_tblevelup"));
        // This must stay after every assignment above. Run earlier, it would pass tables a Tables
        // whose later properties are still null.
        ResolveRef();
    }
    
    /// <summary>
    /// Forwards to each table in construction order, and each table calls ResolveRef on its own
    /// rows. Every row ResolveRef shown here is empty, so this pass currently links nothing.
    /// </summary>
    private void ResolveRef()
    {
        TbAttr.ResolveRef(this);
        TbDataRecord.ResolveRef(this);
        TbNodes.ResolveRef(this);
        TbEmit.ResolveRef(this);
        TbOrbit.ResolveRef(this);
        TbBuff.ResolveRef(this);
        TbSkill.ResolveRef(this);
        TbActor.ResolveRef(this);
        TbItem.ResolveRef(this);
        TbEquip.ResolveRef(this);
        TbUicfgMain.ResolveRef(this);
        TbParamCfg.ResolveRef(this);
        TbInventory.ResolveRef(this);
        TbPerk.ResolveRef(this);
        TbRdm.ResolveRef(this);
        TbChapter.ResolveRef(this);
        TbStage.ResolveRef(this);
        TbLevelUp.ResolveRef(this);
    }
}
}
