/*
 * Keeps two groups of stamp fields on an entity: the Zal group and the Mod group, each holding a
 * workstation id, operator id, timestamp, operator code and surname. A save pipeline calls
 * BeforeSave, which fills the groups from the current login by entity state, and AfterSave, which
 * records the operation through a stored procedure. AfterSave needs a parent, so Initialize must
 * run first. Initialize also copies the parent's existing stamp values into this instance. Map
 * binds the ten properties to prefixed column names in an EF6 entity configuration.
 */
using System.Data.Entity;
using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.Common.OptimaDbContext;

namespace Optima.Core.Common.OptimaStampObject;

public class OptimaStamp : IOptimaStamp, IBeforeSaveOptimaDbContext, IAfterSaveOptimaDbContext, IParentInitializeObject
{
    private readonly IOptimaApplication _optimaApplication;
    private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;

    /// <summary>
    /// Set by Initialize; while it stays null, AfterSave writes no history.
    /// </summary>
    private IStampable? _parent;

    public IStampable? Parent
    {
        get => _parent;
        set => _parent = value;
    }

    public void Initialize(object parent)
    {
        // A parent that does not implement IStampable leaves Parent null and throws, so the stamp
        // is never left bound to an invalid object.
        Parent = parent as IStampable;

        if ( Parent == null )
            throw new InvalidOperationException( "Parent object is not valid." );

        Initialize( Parent );
    }

    private OptimaStamp()
    {
    }

    public OptimaStamp(IOptimaApplication optimaApplication, IOptimaDbConnectionFactory optimaDbConnectionFactory)
    {
        _optimaApplication = optimaApplication;
        _optimaDbConnectionFactory = optimaDbConnectionFactory;
    }

    public int? StaZalId { get; set; }

    public int? OpeZalId { get; set; }

    public DateTime? TS_Zal { get; set; }

    public DateTime? TS_Mod { get; set; }

    public int? StaModId { get; set;}

    public int? OpeModId { get; set; }

    public string OpeModKod { get; set; } = string.Empty;

    public string OpeModNazwisko { get; set; } = string.Empty;

    public string OpeZalKod { get; set; } = string.Empty;

    public string OpeZalNazwisko { get; set; } = string.Empty;

    public void BeforeSave(EntityState state = EntityState.Unchanged)
    {
        var login = _optimaApplication.Login;

        // A new entity gets both groups with the same login, so Zal and Mod start out matching;
        // Added returns early so ModAction runs only once.
        if ( state == EntityState.Added )
        {
            ZalAction( login );
            ModAction( login );
            return;
        }

        // Deleted and Unchanged leave every field untouched.
        if ( state == EntityState.Modified )
            ModAction( login );
    }

    public void AfterSave(EntityState state = EntityState.Unchanged)
    {
        if ( Parent != null )
            History( Parent, state );
    }

    /// <summary>
    /// DateTime.Now is local time, not UTC.
    /// </summary>
    private void ZalAction(CDNBase.ILogin login)
    {
        StaZalId = login.StanowiskoID;
        OpeZalId = login.OperatorID;
        TS_Zal = DateTime.Now;
        OpeZalKod = login.OperatorParam.Akronim;
        OpeZalNazwisko = login.OperatorParam.Nazwisko;
    }

    private void ModAction(CDNBase.ILogin login)
    {
        TS_Mod = DateTime.Now;
        StaModId = login.StanowiskoID;
        OpeModId = login.OperatorID;
        OpeModKod = login.OperatorParam.Akronim;
        OpeModNazwisko = login.OperatorParam.Nazwisko;
    }

    private void History(IStampable parent, EntityState state)
    {
        // Operation code: 1 for Added, 3 for Deleted and 2 for every other state, including
        // Modified and the Unchanged default.
        int type = 2;

        if ( state == EntityState.Added )
            type = 1;
        else if ( state == EntityState.Deleted )
            type = 3;


        // A new company connection is opened for each call and disposed when the method returns.
        using var db = _optimaDbConnectionFactory.CreateCompanyConnection();
        const string sql = @"EXEC CDN.RejestrOperacjiDodaj @ObjectType, @ObjectSubType, @ObjectId, 
                        @ObjectName, @OperationType, @Description";
        db.Execute( sql, new
        {
            ObjectType = parent.ObjectType,
            ObjectSubType = parent.ObjectSubType,
            ObjectId = parent.ObjectId,
            ObjectName = parent.ObjectName,
            OperationType = type,
            Description = parent.Description
        } );
    }

    /// <summary>
    /// Each column name is the prefix followed by the property name, e.g. prefix "Doc" maps
    /// Stamp.TS_Zal to column "DocTS_Zal".
    /// </summary>
    public static void Map<TEntity>(System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<TEntity> entityConfig, string prefix ) where TEntity : class, IStampable
    {
        entityConfig.Property( e => e.Stamp.StaZalId ).HasColumnName( prefix + nameof(OptimaStamp.StaZalId) );
        entityConfig.Property( e => e.Stamp.OpeZalId ).HasColumnName( prefix + nameof(OptimaStamp.OpeZalId) );
        entityConfig.Property( e => e.Stamp.TS_Zal ).HasColumnName( prefix + nameof(OptimaStamp.TS_Zal) );
        entityConfig.Property( e => e.Stamp.TS_Mod ).HasColumnName( prefix + nameof(OptimaStamp.TS_Mod) );
        entityConfig.Property( e => e.Stamp.StaModId ).HasColumnName( prefix + nameof(OptimaStamp.StaModId) );
        entityConfig.Property( e => e.Stamp.OpeModId ).HasColumnName( prefix + nameof(OptimaStamp.OpeModId) );
        entityConfig.Property( e => e.Stamp.OpeModKod ).HasColumnName( prefix + nameof(OptimaStamp.OpeModKod) );
        entityConfig.Property( e => e.Stamp.OpeModNazwisko ).HasColumnName( prefix + nameof(OptimaStamp.OpeModNazwisko) );
        entityConfig.Property( e => e.Stamp.OpeZalKod ).HasColumnName( prefix + nameof(OptimaStamp.OpeZalKod) );
        entityConfig.Property( e => e.Stamp.OpeZalNazwisko ).HasColumnName( prefix + nameof(OptimaStamp.OpeZalNazwisko) );
    }

    /// <summary>
    /// Copies all ten values from the parent's Stamp property.
    /// </summary>
    private void Initialize(IStampable parent)
    {
        StaZalId = parent.Stamp.StaZalId;
        OpeZalId = parent.Stamp.OpeZalId;
        TS_Zal = parent.Stamp.TS_Zal;
        TS_Mod = parent.Stamp.TS_Mod;
        StaModId = parent.Stamp.StaModId;
        OpeModId = parent.Stamp.OpeModId;
        OpeModKod = parent.Stamp.OpeModKod;
        OpeModNazwisko = parent.Stamp.OpeModNazwisko;
        OpeZalKod = parent.Stamp.OpeZalKod;
        OpeZalNazwisko = parent.Stamp.OpeZalNazwisko;
    }
}
