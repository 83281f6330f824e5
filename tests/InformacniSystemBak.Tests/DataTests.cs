/*
 * Integration tests that go through ObchodModel to the configured SQLite database. They rely on
 * seed data created by the schema script: an admin account, category 1 and VAT rate 1. Each test
 * saves in one context and checks in a fresh one, so the values are read back from the database
 * and not from tracked objects. Tests run one after another because they share that database.
 */
using System;
using System.IO;
using System.Linq;
using InformacniSystemBak.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InformacniSystemBak.Tests
{
    /// <summary>
    /// Runs on a test database made by the program's own schema script.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// Expects a seeded account with login admin, password admin and the Administrator role.
        /// </summary>
        [Fact]
        public void SeededAccountLogsInAndWrongPasswordIsRefused()
        {
            using (var data = new ObchodModel())
            {
                var zamestnanec = data.Zamestnanci.SingleOrDefault(z => z.login.Equals("admin"));
                Assert.NotNull(zamestnanec);
                Assert.True(HashPassword.ValidatePassword("admin", zamestnanec.heslo));
                Assert.False(HashPassword.ValidatePassword("spatne", zamestnanec.heslo));
                // A freshly made hash must validate against its own password.
                Assert.True(HashPassword.ValidatePassword("nove", HashPassword.VytvorHash("nove")));
                Assert.Equal(UzivatelskeRole.Administrator, zamestnanec.Role.nazev);
            }
        }

        [Fact]
        public void SavedOrderIsAcceptedAndSettingStateAddsHistory()
        {
            int id;
            using (var data = new ObchodModel())
            {
                var objednavka = NovaObjednavka(data);
                // No state is set in code. The next assertion expects the database to have stored
                // a Prijata entry on insert, which Load then reads.
                data.SaveChanges();
                data.Entry(objednavka).Collection(o => o.HistorieStavuObjednavek).Load();
                Assert.Equal(StatusOrderEnum.Prijata, objednavka.StavEnum);

                // The setter adds a second history row, which the next SaveChanges inserts.
                objednavka.StavEnum = StatusOrderEnum.Vyrizena;
                data.SaveChanges();
                id = objednavka.id_objednavky;
            }
            using (var data = new ObchodModel())
            {
                var objednavka = data.Objednavky.Find(id);
                Assert.Equal(StatusOrderEnum.Vyrizena, objednavka.StavEnum);
                // Two entries: the initial Prijata and the added Vyrizena.
                Assert.Equal(2, objednavka.HistorieStavuObjednavek.Count);
            }
        }

        [Fact]
        public void DeletingOrderRemovesItsLinesAndHistory()
        {
            int nactena, nenactena;
            using (var data = new ObchodModel())
            {
                // Each call saves an order with one line and new goods of its own.
                nactena = UlozenaObjednavka(data);
                nenactena = UlozenaObjednavka(data);
            }
            using (var data = new ObchodModel())
            {
                // As the orders screen has it: lines and history loaded by the grid and filter.
                var objednavka = data.Objednavky.Find(nactena);
                // Reading CelkovaCena and StavEnum lazy-loads the lines and the history into this
                // context.
                Assert.True(objednavka.CelkovaCena > 0 && objednavka.StavEnum == StatusOrderEnum.Prijata);
                // Removing from Local marks the order Deleted. EF also deletes its tracked lines
                // and history through the cascade set up in the model.
                data.Objednavky.Local.Remove(objednavka);
                // Not loaded: the database deletes them.
                data.Objednavky.Remove(data.Objednavky.Find(nenactena));
                data.SaveChanges();
            }
            using (var data = new ObchodModel())
            {
                foreach (var id in new[] { nactena, nenactena })
                {
                    Assert.Null(data.Objednavky.Find(id));
                    // Both paths must leave no lines and no history rows behind.
                    Assert.Equal(0, data.Set<ObjednaneZbozi>().Count(z => z.id_objednavky == id));
                    Assert.Equal(0, data.Set<HistorieStavuObjednavek>().Count(h => h.id_objednavky == id));
                }
            }
        }

        /// <summary>
        /// Changing a price keeps the history: the open price row is closed and a new open row is
        /// added.
        /// </summary>
        [Fact]
        public void NewPriceClosesOldPeriodAndBecomesCurrent()
        {
            int id;
            using (var data = new ObchodModel())
            {
                id = NoveZbozi(data, 100).id_zbozi;
            }
            using (var data = new ObchodModel())
            {
                var zbozi = data.Zbozi.Find(id);
                // Expects VAT rate 1 to have an open value of 1.21 in the seed data.
                Assert.Equal(100, zbozi.AktualniCena.cena);
                Assert.Equal(1.21m, zbozi.DphHodnota.hodnota);
                // The old period must be closed first. AktualniCena takes the first row with no
                // end date, so two open rows would make its result depend on order.
                zbozi.AktualniCena.platna_do = DateTime.Today;
                zbozi.CenyZbozi.Add(new CenyZbozi { cena = 120, platna_od = DateTime.Today });
                data.SaveChanges();
            }
            using (var data = new ObchodModel())
            {
                var zbozi = data.Zbozi.Find(id);
                Assert.Equal(120, zbozi.AktualniCena.cena);
                // The old price of 100 is kept, with its end date set to today.
                Assert.Equal(DateTime.Today, zbozi.CenyZbozi.Single(c => c.cena == 100).platna_do);
            }
        }

        /// <summary>
        /// Goods marked as deleted must be left out of the export view, and the CSV must hold a
        /// header plus one line per view row.
        /// </summary>
        [Fact]
        public void SoftDeletedGoodsLeaveExportAndCsvHoldsHeaderAndRows()
        {
            int ponechane, smazane;
            using (var data = new ObchodModel())
            {
                ponechane = NoveZbozi(data, 50).id_zbozi;
                var zbozi = NoveZbozi(data, 60);
                smazane = zbozi.id_zbozi;
                // A soft delete: only smazano is set, and the row stays in Zbozi.
                zbozi.smazano = DateTime.Now;
                data.SaveChanges();
            }
            using (var data = new ObchodModel())
            {
                var radky = data.exportZbozi.ToList();
                Assert.DoesNotContain(radky, r => r.id_zbozi == smazane);
                var radek = radky.Single(r => r.id_zbozi == ponechane);
                Assert.Equal(50, radek.cena);
                Assert.Equal("Potraviny", radek.kategorie);
                // Expects rate 1 to be named Standartní in the seed data.
                Assert.Equal("Standartní", radek.sazba_dph);

                IExport export = new ExportCsv();
                var stream = new MemoryStream();
                Assert.True(export.Export(export.ToDataTable(radky), stream));
                // Export disposed its writer, which closed the MemoryStream.
                Assert.False(stream.CanWrite);
                // ToArray still works on a closed MemoryStream, so the text is read from a copy.
                var csv = new StreamReader(new MemoryStream(stream.ToArray())).ReadToEnd()
                    .Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal("id_zbozi;nazev;popis;EAN;ks;kategorie;cena;sazba_dph", csv[0]);
                Assert.Equal(radky.Count + 1, csv.Length);
                // The null EAN gives an empty field between two semicolons, and the description
                // containing a semicolon is quoted.
                Assert.Contains($"{ponechane};Rohlík;\"Popis; s oddělovačem\";;10;Potraviny;", csv[radky.IndexOf(radek) + 1]);
            }
        }

        /// <summary>
        /// Adds an unsaved order with a new customer to the context. The caller decides when to
        /// save.
        /// </summary>
        private static Objednavky NovaObjednavka(ObchodModel data)
        {
            var objednavka = new Objednavky
            {
                datumObjednani = DateTime.Now,
                Zakaznici = new Zakaznici { jmeno = "Jan", prijmeni = "Novák" }
            };
            data.Objednavky.Add(objednavka);
            return objednavka;
        }

        private static int UlozenaObjednavka(ObchodModel data)
        {
            var objednavka = NovaObjednavka(data);
            // One line of new goods at 10 per piece, quantity 1 and 1.21 VAT, so CelkovaCena is
            // 12.1.
            objednavka.ObjednaneZbozi.Add(new ObjednaneZbozi { Zbozi = NoveZbozi(data, 10), cenaKs = 10, mnozstvi = 1, dph = 1.21m });
            data.SaveChanges();
            return objednavka.id_objednavky;
        }

        private static Zbozi NoveZbozi(ObchodModel data, decimal cena)
        {
            // Category 1 and rate 1 must exist in the seed data. The description contains the CSV
            // separator on purpose.
            var zbozi = new Zbozi { nazev = "Rohlík", popis = "Popis; s oddělovačem", ks = 10, id_kategorie = 1, id_sazby = 1 };
            zbozi.CenyZbozi.Add(new CenyZbozi { cena = cena, platna_od = DateTime.Today });
            data.Zbozi.Add(zbozi);
            // Saved here so the caller gets a generated id_zbozi.
            data.SaveChanges();
            return zbozi;
        }
    }
}
