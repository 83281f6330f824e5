/*
 * Entity Framework 6 context over a SQLite database, with provider wiring that ObchodConfiguration
 * sets up in code. The first ObchodModel built in a process runs the embedded schema.sql script,
 * and every later instance skips it through a static flag. OnModelCreating turns off table
 * pluralisation and default cascade deletes and declares every key explicitly. Only an order's
 * lines and its state history are set to cascade when the order is deleted. Every other relation
 * keeps restrictive deletes, so removing any other parent with dependents is left to the
 * database's own rules.
 */
namespace InformacniSystemBak
{
    using System.Data.Common;
    using System.Data.Entity;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.ModelConfiguration.Conventions;
    using System.Data.SQLite;
    using System.Data.SQLite.EF6;
    using System.IO;
    
    /// <summary>
    /// The shop's database, a SQLite file; schema.sql creates what is missing when the first
    /// model is made.
    /// </summary>
    [DbConfigurationType(typeof(ObchodConfiguration))]
    public class ObchodModel : DbContext
    {
        /// <summary>
        /// Static, so it is shared by every context in the process. It is set only after the script
        /// has run without throwing, so a failed run is tried again by the next context.
        /// </summary>
        private static bool _schemaVytvoreno;

        /// <summary>
        /// Uses the connection string named ObchodModel from the application configuration.
        /// </summary>
        public ObchodModel() : base("name=ObchodModel")
        {
            if (!_schemaVytvoreno)
            {
                // The resource name is the assembly's default namespace plus the file name. If the
                // resource is missing, the stream is null and the StreamReader constructor throws.
                using (var reader = new StreamReader(typeof(ObchodModel).Assembly.GetManifestResourceStream("InformacniSystemBak.schema.sql")))
                {
                    // The whole script is sent as a single command, so schema.sql must be able to
                    // run against a database it has already set up.
                    Database.ExecuteSqlCommand(reader.ReadToEnd());
                }
                _schemaVytvoreno = true;
            }
        }
    
        public virtual DbSet<Zamestnanci> Zamestnanci { get; set; }
        public virtual DbSet<Zakaznici> Zakaznici { get; set; }
        public virtual DbSet<Zbozi> Zbozi { get; set; }
        public virtual DbSet<Objednavky> Objednavky { get; set; }
        public virtual DbSet<Firma> Firma { get; set; }
        public virtual DbSet<Kategorie> Kategorie { get; set; }
        public virtual DbSet<SazbyDPH> SazbyDPH { get; set; }
        public virtual DbSet<Role> Role { get; set; }
        public virtual DbSet<ProdejniDoklady> ProdejniDoklady { get; set; }
        /// <summary>
        /// Maps the exportZbozi class, which its own comment describes as a database view. It is
        /// read in queries and its key is id_zbozi.
        /// </summary>
        public virtual DbSet<exportZbozi> exportZbozi { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Keeps table names identical to the class names, e.g. Zbozi rather than a pluralised
            // form.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // With this convention removed, only the two relations set up below cascade on delete.
            modelBuilder.Conventions.Remove<OneToManyCascadeDeleteConvention>();

            // Keys are declared one by one because names such as id_adresy do not match EF's Id or
            // ClassNameId convention.
            modelBuilder.Entity<Adresa>().HasKey(e => e.id_adresy);
            modelBuilder.Entity<CenyZbozi>().HasKey(e => e.id_ceny);
            modelBuilder.Entity<Dph>().HasKey(e => e.id_dph);
            modelBuilder.Entity<exportZbozi>().HasKey(e => e.id_zbozi);
            modelBuilder.Entity<Firma>().HasKey(e => e.id_firmy);
            modelBuilder.Entity<HistorieStavuObjednavek>().HasKey(e => e.id_historie);
            modelBuilder.Entity<Kategorie>().HasKey(e => e.id_kategorie);
            // Composite key, so an order can hold each product at most once.
            modelBuilder.Entity<ObjednaneZbozi>().HasKey(e => new { e.id_objednavky, e.id_zbozi });
            // StavEnum is computed from the history collection, so it has no column.
            modelBuilder.Entity<Objednavky>().HasKey(e => e.id_objednavky).Ignore(e => e.StavEnum);
            modelBuilder.Entity<ProdejniDoklady>().HasKey(e => e.id_prodejniho_dokladu);
            modelBuilder.Entity<Role>().HasKey(e => e.id_role);
            modelBuilder.Entity<SazbyDPH>().HasKey(e => e.id_sazby);
            modelBuilder.Entity<StavyObjednavek>().HasKey(e => e.id_stavu);
            modelBuilder.Entity<Zakaznici>().HasKey(e => e.id_zakaznika);
            modelBuilder.Entity<Zamestnanci>().HasKey(e => e.id_zamestnance);
            modelBuilder.Entity<Zbozi>().HasKey(e => e.id_zbozi);
            // Composite key: each product appears at most once per receipt.
            modelBuilder.Entity<ZboziNaDokladu>().HasKey(e => new { e.id_prodejniho_dokladu, e.id_zbozi });

            // Deleting an order deletes its lines and its state history.
            modelBuilder.Entity<Objednavky>().HasMany(e => e.ObjednaneZbozi).WithRequired(e => e.Objednavky)
                .HasForeignKey(e => e.id_objednavky).WillCascadeOnDelete(true);
            // Lines and history are required children. When EF deletes an order, it also deletes
            // the tracked children, and the schema is expected to cascade for untracked ones.
            modelBuilder.Entity<Objednavky>().HasMany(e => e.HistorieStavuObjednavek).WithRequired(e => e.Objednavky)
                .HasForeignKey(e => e.id_objednavky).WillCascadeOnDelete(true);
        }
    }

    /// <summary>
    /// Registers the SQLite provider in code, as the netstandard build of System.Data.SQLite
    /// reports no provider factory of its own; the database is never created or migrated by EF.
    /// </summary>
    public class ObchodConfiguration : DbConfiguration
    {
        public ObchodConfiguration()
        {
            // System.Data.SQLite registers no provider factory in this build, so both the ADO.NET
            // factory and the EF provider services are registered here under the invariant name.
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(new SQLiteFactoryResolver());
            // A null initializer stops EF from creating or checking the database. The schema comes
            // only from the constructor's script.
            SetDatabaseInitializer<ObchodModel>(null);
        }

        private class SQLiteFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                // SQLite connections get the registered factory, and any other connection falls
                // back to the machine's DbProviderFactories lookup.
                return connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
