/*
 * Maps each data-source provider type to a fixed, ordered list of pages of a connect wizard form,
 * and answers which page comes first, next or before a given one. The constructor picks one of
 * three sets of lists from its two flags: a set for editing an SQL statement with six database
 * providers, a short properties-only set with no data-source selection page, and a full set that
 * runs from choosing the data source through the connection to column selection. The lists are
 * built once and then only read; the two navigation methods ask each candidate page through
 * SkipPageInPageChain whether to pass over it, so a page can drop out of navigation without the
 * lists being rebuilt.
 */
using IZWinForms;

namespace PellaRa.GUI
{
    internal class WizardPageChainManager
    {
        /// <summary>
        /// Stored copies of the constructor flags. The chains are built from the flag arguments,
        /// not from these fields, so changing them later has no effect on m_htPageChain.
        /// </summary>
        bool m_fEditPropertiesOnly;
        bool m_fSqlEditMode;

        /// <summary>
        /// The form that supplies every page in the chains; the navigation methods compare the page
        /// passed to them against these members with ==.
        /// </summary>
        ConnectDataSourceForm m_frm;
        /// <summary>
        /// Non-generic table from PrinoNex.ProviderType to IZWizardPage[]. Values come back as
        /// object and are cast with as. Hashtable.Add throws ArgumentException on a duplicate key,
        /// so each provider can be registered only once per branch below, and a provider missing
        /// from the active branch yields null on lookup.
        /// </summary>
        System.Collections.Hashtable m_htPageChain;

        /// <summary>
        /// Builds every chain at once from the form's page members; the flags are evaluated only
        /// here, so an instance serves a single mode and a new instance is needed to switch.
        /// </summary>
        public WizardPageChainManager(ConnectDataSourceForm _frm, bool _fEditPropertiesOnly, bool _fSqlEditMode)
        {
            m_frm = _frm;
            m_fEditPropertiesOnly = _fEditPropertiesOnly;
            m_fSqlEditMode = _fSqlEditMode;
            m_htPageChain = new System.Collections.Hashtable();

            // SQL edit mode wins over _fEditPropertiesOnly: when both flags are true, only this
            // branch runs. It registers just six database providers, each chain starting on
            // wpgSelectDataSource and ending on the SQL statement page; CSV, FoxPro, XML, JSON,
            // Excel and Galvelio providers get no entry.
            if (_fSqlEditMode)
            {
                IZWizardPage[] IZWizardPage_SqlServer = {
                                                        _frm.wpgSelectDataSource,
                                                        _frm.wpgConnectSqlServer,
                                                        _frm.wpgSelectCatalog,
                                                        _frm.wpgEditSqlStatement
                                                        };
                IZWizardPage[] IZWizardPage_Oracle = {
                                                     _frm.wpgSelectDataSource,
                                                     _frm.wpgConnectOracle,
                                                     _frm.wpgSelectCatalog,
                                                     _frm.wpgEditSqlStatement
                                                     };
                // The MS Access chain, like the Progress one below, leaves out the catalog page
                // and goes straight from the connection page to the statement page; the other four
                // chains in this branch pass through wpgSelectCatalog.
                IZWizardPage[] IZWizardPage_MSAccess = {
                                                       _frm.wpgSelectDataSource,
                                                       _frm.wpgConnectMSAccess,
                                                       _frm.wpgEditSqlStatement
                                                       };
                IZWizardPage[] IZWizardPage_Progress = {
                                                       _frm.wpgSelectDataSource,
                                                       _frm.wpgConnectProgress,
                                                       _frm.wpgEditSqlStatement
                                                       };
                IZWizardPage[] IZWizardPage_ODBC = {
                                                   _frm.wpgSelectDataSource,
                                                   _frm.wpgConnectOdbc,
                                                   _frm.wpgSelectCatalog,
                                                   _frm.wpgEditSqlStatement
                                                   };
                IZWizardPage[] IZWizardPage_MySQL = {
                                                    _frm.wpgSelectDataSource,
                                                    _frm.wpgConnectMySQL,
                                                    _frm.wpgSelectCatalog,
                                                    _frm.wpgEditSqlStatement
                                                    };

                m_htPageChain.Add(PrinoNex.ProviderType.MSSqlServer, IZWizardPage_SqlServer);
                m_htPageChain.Add(PrinoNex.ProviderType.Oracle, IZWizardPage_Oracle);
                m_htPageChain.Add(PrinoNex.ProviderType.MSAccess, IZWizardPage_MSAccess);
                m_htPageChain.Add(PrinoNex.ProviderType.Progress, IZWizardPage_Progress);
                m_htPageChain.Add(PrinoNex.ProviderType.ODBC, IZWizardPage_ODBC);
                m_htPageChain.Add(PrinoNex.ProviderType.MySQL, IZWizardPage_MySQL);
            }
            else      // Kein SQL Edit Mode
            {
                // Properties-only mode: no chain here contains wpgSelectDataSource, so the wizard
                // opens directly on the provider's first editing page. All twelve provider types
                // are registered in this branch.
                if (_fEditPropertiesOnly)
                {
                    // The CSV chain is the only one in this branch with three pages; every other
                    // chain here has two, and all of them end on wpgSelectTableColumns.
                    IZWizardPage[] IZWizardPage_CSVFile = {
                                                          _frm.wpgEnterCsvFileProperties,
                                                          _frm.wpgEnterSqlCreationProperties,
                                                          _frm.wpgSelectTableColumns,
                                                          };
                    IZWizardPage[] IZWizardPage_FoxProFile = {
                                                             _frm.wpgConnectFoxFile,
                                                             _frm.wpgSelectTableColumns
                                                             };
                    IZWizardPage[] IZWizardPage_XMLFile = {
                                                          _frm.wpgConnectXmlFile,
                                                          _frm.wpgSelectTableColumns,
                                                          };
                    IZWizardPage[] IZWizardPage_JSONFile =
                    {
                        _frm.wpgConnectJsonFile,
                        _frm.wpgSelectTableColumns,
                    };

                    IZWizardPage[] IZWizardPage_MSExcel = {
                                                          _frm.wpgConnectMSExcel,
                                                          _frm.wpgSelectTableColumns
                                                          };

                    IZWizardPage[] IZWizardPage_GalvelioApi =
                                {
                                    _frm.wpgConnectMSExcel,
                                    _frm.wpgSelectTableColumns
                                };

                    // Each database provider gets the same two pages here, SQL creation properties
                    // first and column selection second, the reverse of their order at the end of
                    // the full-mode chains.
                    IZWizardPage[] IZWizardPage_SqlServer = {
                                                            _frm.wpgEnterSqlCreationProperties,
                                                            _frm.wpgSelectTableColumns
                                                            };
                    IZWizardPage[] IZWizardPage_Oracle = {
                                                         _frm.wpgEnterSqlCreationProperties,
                                                         _frm.wpgSelectTableColumns
                                                         };
                    IZWizardPage[] IZWizardPage_MSAccess = {
                                                           _frm.wpgEnterSqlCreationProperties,
                                                           _frm.wpgSelectTableColumns
                                                           };
                    IZWizardPage[] IZWizardPage_Progress = {
                                                           _frm.wpgEnterSqlCreationProperties,
                                                           _frm.wpgSelectTableColumns
                                                           };
                    IZWizardPage[] IZWizardPage_ODBC = {
                                                       _frm.wpgEnterSqlCreationProperties,
                                                       _frm.wpgSelectTableColumns
                                                       };
                    IZWizardPage[] IZWizardPage_MySQL = {
                                                       _frm.wpgEnterSqlCreationProperties,
                                                       _frm.wpgSelectTableColumns
                                                       };

                    // The keys added here decide which providers GetFirstWizardPage and the
                    // navigation methods can handle in this mode.
                    m_htPageChain.Add(PrinoNex.ProviderType.MSSqlServer, IZWizardPage_SqlServer);
                    m_htPageChain.Add(PrinoNex.ProviderType.Oracle, IZWizardPage_Oracle);
                    m_htPageChain.Add(PrinoNex.ProviderType.MSAccess, IZWizardPage_MSAccess);
                    m_htPageChain.Add(PrinoNex.ProviderType.CsvFile, IZWizardPage_CSVFile);
                    m_htPageChain.Add(PrinoNex.ProviderType.Progress, IZWizardPage_Progress);
                    m_htPageChain.Add(PrinoNex.ProviderType.ODBC, IZWizardPage_ODBC);
                    m_htPageChain.Add(PrinoNex.ProviderType.MySQL, IZWizardPage_MySQL);
                    m_htPageChain.Add(PrinoNex.ProviderType.JalvoNixFox, IZWizardPage_FoxProFile);
                    m_htPageChain.Add(PrinoNex.ProviderType.XmlFile, IZWizardPage_XMLFile);
                    m_htPageChain.Add(PrinoNex.ProviderType.JsonFile, IZWizardPage_JSONFile);
                    m_htPageChain.Add(PrinoNex.ProviderType.MSExcel, IZWizardPage_MSExcel);
                    m_htPageChain.Add(PrinoNex.ProviderType.GalvelioApi, IZWizardPage_GalvelioApi);
                }
                else   // Kein Edit Properties Only
                {
                    // Full mode: every chain starts with wpgSelectDataSource followed by the
                    // provider's connection page. The database chains end with column selection
                    // and then the SQL creation properties page; Access and Progress again leave
                    // out the catalog page.
                    IZWizardPage[] IZWizardPage_SqlServer = {
                                                            _frm.wpgSelectDataSource,
                                                            _frm.wpgConnectSqlServer,
                                                            _frm.wpgSelectCatalog,
                                                            _frm.wpgSelectTableOrView,
                                                            _frm.wpgSelectTableColumns,
                                                            _frm.wpgEnterSqlCreationProperties,
                                                            };
                    IZWizardPage[] IZWizardPage_Oracle = {
                                                         _frm.wpgSelectDataSource,
                                                         _frm.wpgConnectOracle,
                                                         _frm.wpgSelectCatalog,
                                                         _frm.wpgSelectTableOrView,
                                                         _frm.wpgSelectTableColumns,
                                                         _frm.wpgEnterSqlCreationProperties,
                                                         };
                    IZWizardPage[] IZWizardPage_MSAccess = {
                                                           _frm.wpgSelectDataSource,
                                                           _frm.wpgConnectMSAccess,
                                                           _frm.wpgSelectTableOrView,
                                                           _frm.wpgSelectTableColumns,
                                                           _frm.wpgEnterSqlCreationProperties,
                                                           };
                    // The CSV chain has the CSV properties page in place of table selection and
                    // ends on column selection, with no SQL creation properties page.
                    IZWizardPage[] IZWizardPage_CSVFile = {
                                                          _frm.wpgSelectDataSource,
                                                          _frm.wpgConnectCsvFile,
                                                          _frm.wpgEnterCsvFileProperties,
                                                          _frm.wpgSelectTableColumns,
                                                          };
                    IZWizardPage[] IZWizardPage_Progress = {
                                                           _frm.wpgSelectDataSource,
                                                           _frm.wpgConnectProgress,
                                                           _frm.wpgSelectTableOrView,
                                                           _frm.wpgSelectTableColumns,
                                                           _frm.wpgEnterSqlCreationProperties,
                                                           };
                    IZWizardPage[] IZWizardPage_ODBC = {
                                                       _frm.wpgSelectDataSource,
                                                       _frm.wpgConnectOdbc,
                                                       _frm.wpgSelectCatalog,
                                                       _frm.wpgSelectTableOrView,
                                                       _frm.wpgSelectTableColumns,
                                                       _frm.wpgEnterSqlCreationProperties,
                                                       };
                    IZWizardPage[] IZWizardPage_MySQL = {
                                                       _frm.wpgSelectDataSource,
                                                       _frm.wpgConnectMySQL,
                                                       _frm.wpgSelectCatalog,
                                                       _frm.wpgSelectTableOrView,
                                                       _frm.wpgSelectTableColumns,
                                                       _frm.wpgEnterSqlCreationProperties,
                                                       };

                    IZWizardPage[] IZWizardPage_FoxProFile = {
                                                             _frm.wpgSelectDataSource,
                                                             _frm.wpgConnectFoxFile,
                                                             _frm.wpgSelectTableColumns
                                                             };
                    IZWizardPage[] IZWizardPage_XMLFile = {
                                                          _frm.wpgSelectDataSource,
                                                          _frm.wpgConnectXmlFile,
                                                          _frm.wpgSelectTableColumns,
                                                          };
                    IZWizardPage[] IZWizardPage_JSONFile = {
                                                          _frm.wpgSelectDataSource,
                                                          _frm.wpgConnectJsonFile,
                                                          _frm.wpgSelectTableColumns,
                                                          };

                    // Excel uses its own table-or-view page, wpgselectTableOrViewExcel, not the
                    // shared wpgSelectTableOrView used by the database chains.
                    IZWizardPage[] IZWizardPage_MSExcel = {
                                                          _frm.wpgSelectDataSource,
                                                          _frm.wpgConnectMSExcel,
                                                          _frm.wpgselectTableOrViewExcel,
                                                          _frm.wpgSelectTableColumns
                                                          };

                    // The Galvelio chain is the only one in full mode without
                    // wpgSelectTableColumns; after its connection page it moves on to project
                    // selection and then attribute selection.
                    IZWizardPage[] IZWizardPage_GalvelioApi =
                                {
                                    _frm.wpgSelectDataSource,
                                    _frm.wpgConnectGalvelioApi,
                                    _frm.wpgSelectProjectGalvelioApi,
                                    _frm.wpgSelectAttributesGalvelioApi
                                };

                    m_htPageChain.Add(PrinoNex.ProviderType.MSSqlServer, IZWizardPage_SqlServer);
                    m_htPageChain.Add(PrinoNex.ProviderType.Oracle, IZWizardPage_Oracle);
                    m_htPageChain.Add(PrinoNex.ProviderType.MSAccess, IZWizardPage_MSAccess);
                    m_htPageChain.Add(PrinoNex.ProviderType.CsvFile, IZWizardPage_CSVFile);
                    m_htPageChain.Add(PrinoNex.ProviderType.Progress, IZWizardPage_Progress);
                    m_htPageChain.Add(PrinoNex.ProviderType.ODBC, IZWizardPage_ODBC);
                    m_htPageChain.Add(PrinoNex.ProviderType.MySQL, IZWizardPage_MySQL);
                    m_htPageChain.Add(PrinoNex.ProviderType.JalvoNixFox, IZWizardPage_FoxProFile);
                    m_htPageChain.Add(PrinoNex.ProviderType.XmlFile, IZWizardPage_XMLFile);
                    m_htPageChain.Add(PrinoNex.ProviderType.JsonFile, IZWizardPage_JSONFile);
                    m_htPageChain.Add(PrinoNex.ProviderType.MSExcel, IZWizardPage_MSExcel);
                    m_htPageChain.Add(PrinoNex.ProviderType.GalvelioApi, IZWizardPage_GalvelioApi);
                }
            }
        }

        /// <summary>
        /// Returns element 0 of the provider's chain, which depends on the mode:
        /// wpgSelectDataSource in SQL edit and full mode, the provider's first editing page in
        /// properties-only mode. SkipPageInPageChain is not called here, so the first page is
        /// returned even if it would report a skip.
        /// </summary>
        public IZWizardPage GetFirstWizardPage(PrinoNex.ProviderType _typeProvider)
        {
            // Precondition: _typeProvider must have an entry for the current mode. Otherwise the
            // lookup gives null and reading Length throws NullReferenceException, for example for
            // CsvFile in SQL edit mode.
            IZWizardPage[] arreWzp = m_htPageChain[_typeProvider] as IZWizardPage[];
            // An empty array would give null; every chain built in the constructor has at least
            // two pages, so with these chains the null return is not reached.
            if (arreWzp.Length > 0)
            {
                return arreWzp[0];
            }
            return null;
        }

        /// <summary>
        /// Finds the page after _wzpActual, passing over any page whose SkipPageInPageChain returns
        /// true. Returns null when _wzpActual is the last page, is not in the chain, or every later
        /// page asks to be skipped; the caller gets no indication which of these happened. The same
        /// lookup precondition as in GetFirstWizardPage applies.
        /// </summary>
        public IZWizardPage GetWizardPageOnCloseFromNext(PrinoNex.ProviderType _typeProvider, IZWizardPage _wzpActual)
        {
            IZWizardPage[] arreWzp = m_htPageChain[_typeProvider] as IZWizardPage[];
            // Once the current page has been seen this stays true, so later iterations go on
            // testing the following pages and do not stop at the first skipped one.
            bool fFound = false;
            // The loop stops at Length - 2 because it always reads i + 1; a current page at the
            // last index is never matched, which is why that case yields null.
            for (int i = 0; i < arreWzp.Length - 1; i++)
            {
                // Trace with chain [A, B, C, D], current page B and C asking to be skipped: at i =
                // 1 B matches and C is rejected, at i = 2 fFound carries on and D is returned.
                if (arreWzp[i] == _wzpActual ||
                    fFound)
                {
                    fFound = true;
                    // Given the loop bound, this holds for every i reached, so arreWzp[i + 1]
                    // stays in range.
                    if (i < arreWzp.Length - 1)
                    {
                        var page = arreWzp[i + 1];

                        if (!page.SkipPageInPageChain())
                        {
                            return page;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Mirror of GetWizardPageOnCloseFromNext: walks the chain from the end toward index 0 and
        /// returns the nearest earlier page that does not ask to be skipped. Returns null if
        /// _wzpActual is the first page, is absent, or every earlier page skips.
        /// </summary>
        public IZWizardPage GetWizardPageOnCloseFromBack(PrinoNex.ProviderType _typeProvider, IZWizardPage _wzpActual)
        {
            IZWizardPage[] arreWzp = m_htPageChain[_typeProvider] as IZWizardPage[];
            bool fFound = false;
            // Starts at the last index so that a current page anywhere in the chain, including the
            // end, can be matched; the i > 0 test below keeps i - 1 in range.
            for (int i = arreWzp.Length - 1; i >= 0; i--)
            {
                if (arreWzp[i] == _wzpActual ||
                    fFound)
                {
                    fFound = true;
                    // At index 0 there is no earlier page, so a match there, or reaching 0 with
                    // fFound set, falls through to null. Trace with [A, B, C, D], current page D
                    // and C skipping: at i = 3 D matches and C is rejected, at i = 2 B is
                    // returned.
                    if (i > 0)
                    {
                        var page = arreWzp[i - 1];

                        if (!page.SkipPageInPageChain())
                        {
                            return page;
                        }
                    }
                }
            }

            return null;
        }
    }
}
