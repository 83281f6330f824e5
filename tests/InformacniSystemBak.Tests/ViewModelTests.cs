/*
 * Unit tests of the view models and of rules that work on objects in memory, with prices chosen so
 * each expected total can be checked by hand. Most tests build entities without a context. A few
 * read seed data such as the supplier with id 1 or the admin account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InformacniSystemBak.ViewModel;
using Xunit;

namespace InformacniSystemBak.Tests
{
    public class ViewModelTests
    {
        /// <summary>
        /// Goods that carry only a rate name, which is enough for splitting VAT bases by rate.
        /// </summary>
        private static Zbozi ZboziSeSazbou(string sazba) => new Zbozi { SazbyDPH = new SazbyDPH { Nazev = sazba } };

        [Fact]
        public void InvoiceSplitsBasesByRateAndDerivesVat()
        {
            var objednavka = new Objednavky { id_objednavky = 7, Zakaznici = new Zakaznici { jmeno = "Jan", prijmeni = "Novák" } };
            objednavka.ObjednaneZbozi.Add(new ObjednaneZbozi { Zbozi = ZboziSeSazbou("Standartní"), cenaKs = 100, mnozstvi = 2, dph = 1.21m });
            objednavka.ObjednaneZbozi.Add(new ObjednaneZbozi { Zbozi = ZboziSeSazbou("Snížená"), cenaKs = 50, mnozstvi = 1, dph = 1.15m });
            Assert.Equal(299.5m, objednavka.CelkovaCena);

            var faktura = new FakturaViewModel(objednavka);
            // Bases come from cenaKs × mnozstvi per rate: 100 × 2 = 200 standard, 50 × 1 = 50
            // reduced.
            Assert.Equal(200, faktura.ZakladDphStandart);
            Assert.Equal(50, faktura.ZakladDphSnizena);
            Assert.Equal(250, faktura.CelkovaCenaBezDph);
            // The VAT is the total with VAT minus the total without it: 299.5 − 250 = 49.5.
            Assert.Equal(49.5m, faktura.CenaDph);
            // The invoice is due 30 days from today.
            Assert.Equal(DateTime.Today.AddDays(30), faktura.DatumSplatnosti);
            Assert.Equal(1, faktura.Dodavatel.id_firmy);
            Assert.Equal("Jan Novák", faktura.JmenoPrijmeni);
            Assert.Equal(7, faktura.Cislo);
        }

        [Fact]
        public void ReceiptSplitsBasesByRate()
        {
            var polozky = new List<ZboziNaDokladu>
            {
                new ZboziNaDokladu { Zbozi = ZboziSeSazbou("Standartní"), cenaKs = 100, mnozstvi = 1, dph = 1.21m },
                new ZboziNaDokladu { Zbozi = ZboziSeSazbou("Snížená"), cenaKs = 20, mnozstvi = 5, dph = 1.15m }
            };
            // The lines cost 100 × 1.21 = 121 and 20 × 5 × 1.15 = 115, so 236 in total. Paying 300
            // leaves 64 to return.
            var doklad = new ProdejniDokladViewModel(new ProdejniDoklad { Zbozi = polozky, CelkovaCena = 236, Uhrazeno = 300, Vraceno = 64 });
            Assert.Equal(100, doklad.ZakladDphStandart);
            Assert.Equal(100, doklad.ZakladDphSnizena);
            Assert.Equal(36, doklad.CenaDph);
            // 121 − 100 = 21 and 115 − 100 = 15, which together give the 36 checked above.
            Assert.Equal(21, doklad.CenaDphStandart);
            Assert.Equal(15, doklad.CenaDphSnizena);
            Assert.Equal(64, doklad.Vraceno);
            Assert.Equal(1, doklad.Dodavatel.id_firmy);
        }

        [Fact]
        public void CustomerStatisticsCountStatesAndPercentages()
        {
            var zakaznik = new Zakaznici();
            // A customer with no orders gives 0 percent and no division by zero.
            Assert.Equal(0, new ZakaznikViewModel(zakaznik).ProcentStornovanych);

            foreach (var stav in new[] { StatusOrderEnum.Stornovana, StatusOrderEnum.Vyrizena, StatusOrderEnum.Prijata })
            {
                // Each order starts Prijata and then gets its final state. The third order has two
                // Prijata entries and stays Prijata.
                var objednavka = new Objednavky { StavEnum = StatusOrderEnum.Prijata };
                objednavka.StavEnum = stav;
                objednavka.ObjednaneZbozi.Add(new ObjednaneZbozi { cenaKs = 10, mnozstvi = 1, dph = 1.21m });
                zakaznik.Objednavky.Add(objednavka);
            }
            var statistika = new ZakaznikViewModel(zakaznik);
            Assert.Equal(3, statistika.PocetObjednavek);
            Assert.Equal(1, statistika.PocetStornovanychObjednavek);
            Assert.Equal(1, statistika.PocetPrijatych);
            // One completed order out of three is expected as 33.
            Assert.Equal(33, statistika.ProcentVyrizenych);
            // Three orders of 10 × 1 × 1.21 = 12.1 each make 36.3.
            Assert.Equal(36.3m, statistika.CelkovaCenaObjednavek);
        }

        [Fact]
        public void GoodsFormTakesPriceFromTodayAndRefusesPastDay()
        {
            var formular = new NoveZboziViewModel { Nazev = "Chléb", Kategorie = new Kategorie(), SazbaDph = new SazbyDPH(), CenaBezDph = 25 };
            // Asks for each field's error when it changes, as the form's bindings do.
            formular.PropertyChanged += (sender, e) => { var chyba = formular[e.PropertyName]; };
            // Expects the form to be valid with only name, category, rate and price filled in, so
            // the price start date has a default that passes.
            Assert.True(formular.IsValid());

            formular.PlatnaOd = DateTime.Today.AddDays(-1);
            formular.CenaBezDph = 0.5m;
            Assert.False(formular.IsValid());
            Assert.Equal("Datum platnosti ceny musí být větší", formular.Errors["PlatnaOd"]);
            // Errors holds the messages gathered while the fields' errors were read.
            Assert.Equal("Cena musí být větší než 0", formular.Errors["CenaBezDph"]);
        }

        [Fact]
        public void RoleRuleChecksLoggedInEmployee()
        {
            var auth = new AutentifikaceZamestnanec();
            try
            {
                Prihlaseny.PrihlasenyZamestnanec = null;
                // With nobody logged in, IsInRole is false for any role list.
                Assert.False(auth.IsInRole(UzivatelskeRole.AdminVedouciProdavac));
                Prihlaseny.PrihlasenyZamestnanec = new Zamestnanci { Role = new Role { nazev = UzivatelskeRole.Vedouci } };
                // Vedouci is one of the roles joined in AdminVedouci.
                Assert.True(auth.IsInRole(UzivatelskeRole.AdminVedouci));
                Prihlaseny.PrihlasenyZamestnanec.Role.nazev = UzivatelskeRole.Prodavac;
                Assert.False(auth.IsInRole(UzivatelskeRole.AdminVedouci));
                // Prodavac is left out of AdminVedouci but included in AdminVedouciProdavac.
                Assert.True(auth.IsInRole(UzivatelskeRole.AdminVedouciProdavac));
            }
            finally
            {
                // Prihlaseny is static, so the login is cleared to keep it from leaking into other
                // tests.
                Prihlaseny.PrihlasenyZamestnanec = null;
            }
        }

        [Fact]
        public void CustomerAndEmployeeFormsReportTheirErrors()
        {
            var zakaznik = new NovyZakaznikViewModel { Jmeno = " ", Prijmeni = "Novák", Email = "jan@" };
            // A name made only of whitespace counts as empty, and an email cut off after the @ is
            // refused.
            Assert.Equal("Jméno musí být vyplněno", zakaznik["Jmeno"]);
            Assert.Null(zakaznik["Prijmeni"]);
            Assert.Equal("Email musí být vyplněn správně", zakaznik["Email"]);
            zakaznik.Email = "jan.novak@seznam.cz";
            Assert.Null(zakaznik["Email"]);

            var zamestnanec = new NovyZamestnanecViewModel { Heslo = "", Login = "jnovak" };
            Assert.Equal("Heslo musí být vyplněno", zamestnanec["Heslo"]);
            Assert.Null(zamestnanec["Login"]);
            // A new employee form starts with no role selected.
            Assert.Equal("Role musí být vyplněna", zamestnanec["Role"]);
            Assert.Contains(zamestnanec.RoleCollection, r => r.nazev == UzivatelskeRole.Prodavac);

            using (var data = new ObchodModel())
            {
                var upravovany = new NovyZamestnanecViewModel(data.Zamestnanci.First(z => z.login == "admin"));
                // Editing an existing employee starts with that employee's role, so the form
                // reports no role error.
                Assert.Null(upravovany["Role"]);
            }
        }
    }
}
