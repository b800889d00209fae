/*
 * Fills the Digital Signatures tab's grid from a list of signatures. Each signature becomes a
 * summary row in a master table and a full-detail row in a second table. A grid relation joins the
 * two tables on a shared formatted date-time column, so expanding a master row shows its details.
 * Grid flags, widths and layout indices are read from ConstantTable, and captions are read from
 * resources. An empty list gets a single blank placeholder row instead.
 */
using DraveFen.SDK.DraveFenIO;
using Singletons;
using System.Collections.Generic;
using System.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

namespace DraveFen.DorveLia
{
    public partial class FileProperties : RadForm
    {
        //Populates the Digital Signatures Tab
        private void PopulateDigitalSigns(HostWindow window, List<DigitalSignature> Signs)
        {
            // Resolves a key in two steps: StringResources supplies a resource name, which
            // InternalConstants.ResM then looks up. Every column caption and display text below
            // comes through this helper.
            string Res(int key) => InternalConstants.ResM.GetString(StringResources.GetString(key));

            // Each grid behaviour flag is an integer from ConstantTable, and any nonzero value
            // means true.
            RadGridViewAllowAddRowSetter.Invoke(DigitalSignList, ConstantTable.GetEnumValue(40300) != 0);
            RadGridViewReadOnlySetter.Invoke(DigitalSignList, ConstantTable.GetEnumValue(40304) != 0);
            GridTableRowHeightSetter.Invoke(DigitalSignList.TableElement, ConstantTable.GetEnumValue(40308));

            // Joins the user's chart date format, a separator string and the chart time format.
            // Both tables format TimeStamp with this same pattern, so the key values of the parent
            // and child rows can match.
            string dateFormat = string.Concat(
                ChartOptionsDateFormatGetter.Invoke(UserProfileInstanceGetter.Invoke().ChartOptions),
                StringResources.GetString(17924),
                ChartOptionsTimeFormatGetter.Invoke(UserProfileInstanceGetter.Invoke().ChartOptions));
            // The date-time column name is built once and reused as a column in both tables, as
            // the relation name and as its key columns, so all of these uses stay identical.
            string dateTimeColumn = string.Concat(Res(29727), StringResources.GetString(37286), Res(29760));

            var dataSource = new DataSet();
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add(dateTimeColumn);
            dataTable.Columns.Add(Res(39287));
            dataTable.Columns.Add(Res(39148));

            // The non-empty branch builds the two-table master/detail layout. The else branch
            // builds only the master table, with one blank row.
            if (Signs.Count > 0)
            {
                DataTable signatureTable = new DataTable();
                signatureTable.Columns.Add(Res(39148));
                signatureTable.Columns.Add(Res(39203));
                signatureTable.Columns.Add(Res(39224));
                signatureTable.Columns.Add(Res(39251));
                signatureTable.Columns.Add(Res(39266));
                signatureTable.Columns.Add(dateTimeColumn);
                signatureTable.Columns.Add(Res(39287));
                signatureTable.Columns.Add(Res(39310));

                //Add rows to the data source
                foreach (var s in Signs)
                {
                    // Summary row for the master grid: formatted time, description and user name,
                    // in the order the columns were added above.
                    dataTable.Rows.Add(new object[]
                    {
                        s.TimeStamp.ToString(dateFormat),
                        SignatureDescriptionReader.Invoke(s),
                        SignatureUserNameReader.Invoke(s)
                    });

                    // Detail row values follow the order of the signatureTable columns above. The
                    // last cell shows one of two resource texts, chosen by whether the Reset flag
                    // is set.
                    signatureTable.Rows.Add(new object[]
                    {
                        SignatureUserNameReader.Invoke(s),
                        SignatureFullNameReader.Invoke(s),
                        SignatureStatusReader.Invoke(s),
                        SignatureIssuerReader.Invoke(s),
                        SignatureValidityReader.Invoke(s),
                        s.TimeStamp.ToString(dateFormat),
                        SignatureDescriptionReader.Invoke(s),
                        s.SignatureFlags.HasFlag(SIGNATURE_FLAGS.Reset) ? Res(39325) : Res(39455)
                    });
                }
                // The order tables are added in matters: Tables[0] becomes the master source and
                // Tables[1] the child template's source.
                dataSource.Tables.Add(dataTable);
                dataSource.Tables.Add(signatureTable);

                DigitalSignList.DataSource = dataSource.Tables[0];

                GridViewTemplate GVT_Signatures = new GridViewTemplate();
                GVT_Signatures.Caption = Res(39127);
                GVT_Signatures.DataSource = dataSource.Tables[1];
                GridTemplateAllowAddNewRowSetter.Invoke(GVT_Signatures, ConstantTable.GetEnumValue(40380) != 0);
                GridTemplateAllowDeleteRowSetter.Invoke(GVT_Signatures, ConstantTable.GetEnumValue(40384) != 0);
                GridTemplateAllowEditRowSetter.Invoke(GVT_Signatures, ConstantTable.GetEnumValue(40388) != 0);

                // The column names used as indexers here must match the names added to
                // signatureTable.
                GVT_Signatures.Columns[Res(39148)].Width = ConstantTable.GetEnumValue(40392);
                GVT_Signatures.Columns[Res(39203)].Width = ConstantTable.GetEnumValue(40396);
                GVT_Signatures.Columns[Res(39224)].Width = ConstantTable.GetEnumValue(40400);
                GVT_Signatures.Columns[Res(39251)].Width = ConstantTable.GetEnumValue(40404);
                GVT_Signatures.Columns[Res(39266)].Width = ConstantTable.GetEnumValue(40408);
                GVT_Signatures.Columns[Res(39287)].Width = ConstantTable.GetEnumValue(40412);
                GridViewColumnIsVisibleSetter.Invoke(GVT_Signatures.Columns[Res(39287)], ConstantTable.GetEnumValue(40416) != 0);
                GVT_Signatures.Columns[dateTimeColumn].Width = ConstantTable.GetEnumValue(40420);
                GVT_Signatures.Columns[Res(39310)].Width = ConstantTable.GetEnumValue(40424);

                // This loop runs after the single-column visibility setting above, so its one flag
                // decides the visibility of every detail column, including that one.
                foreach (GridViewDataColumn column in GVT_Signatures.Columns)
                    GridViewColumnIsVisibleSetter.Invoke(column, ConstantTable.GetEnumValue(40428) != 0);

                DigitalSignList.Templates.Insert(ConstantTable.GetEnumValue(40432), GVT_Signatures);

                // Child rows are matched to a master row by equal text in the date-time column.
                // Signatures whose timestamps format to the same string therefore show up under
                // each other's master rows.
                GridViewRelation CtoT_DigitalSigns = new GridViewRelation(DigitalSignList.MasterTemplate);
                CtoT_DigitalSigns.ChildTemplate = GVT_Signatures;
                CtoT_DigitalSigns.RelationName = dateTimeColumn;
                CtoT_DigitalSigns.ParentColumnNames.Add(dateTimeColumn);
                CtoT_DigitalSigns.ChildColumnNames.Add(dateTimeColumn);
                DigitalSignList.Relations.Add(CtoT_DigitalSigns);

                // The HTML view arranges the detail fields as a card with seven row definitions.
                // The row index, cell arguments and row height for each field all come from
                // ConstantTable.
                HtmlViewDefinition view = new HtmlViewDefinition();
                for (int i = 0; i < 7; i++)
                    view.RowTemplate.Rows.Add(new RowDefinition());

                var rows = view.RowTemplate.Rows;
                rows[ConstantTable.GetEnumValue(40436)].Cells.Add(new CellDefinition(Res(39203), ConstantTable.GetEnumValue(40440), ConstantTable.GetEnumValue(40444), ConstantTable.GetEnumValue(40448)));
                rows[ConstantTable.GetEnumValue(40452)].Cells.Add(new CellDefinition(Res(39148), ConstantTable.GetEnumValue(40456), ConstantTable.GetEnumValue(40460), ConstantTable.GetEnumValue(40464)));
                rows[ConstantTable.GetEnumValue(40468)].Height = ConstantTable.GetEnumValue(40472);
                rows[ConstantTable.GetEnumValue(40476)].Cells.Add(new CellDefinition(Res(39224), ConstantTable.GetEnumValue(40480), ConstantTable.GetEnumValue(40484), ConstantTable.GetEnumValue(40488)));
                rows[ConstantTable.GetEnumValue(40492)].Height = ConstantTable.GetEnumValue(40496);
                rows[ConstantTable.GetEnumValue(40500)].Cells.Add(new CellDefinition(Res(39251), ConstantTable.GetEnumValue(40504), ConstantTable.GetEnumValue(40508), ConstantTable.GetEnumValue(40512)));
                rows[ConstantTable.GetEnumValue(40516)].Height = ConstantTable.GetEnumValue(40520);
                rows[ConstantTable.GetEnumValue(40524)].Cells.Add(new CellDefinition(Res(39266), ConstantTable.GetEnumValue(40528), ConstantTable.GetEnumValue(40532), ConstantTable.GetEnumValue(40536)));
                rows[ConstantTable.GetEnumValue(40540)].Height = ConstantTable.GetEnumValue(40544);
                rows[ConstantTable.GetEnumValue(40548)].Cells.Add(new CellDefinition(Res(39287), ConstantTable.GetEnumValue(40552), ConstantTable.GetEnumValue(40556), ConstantTable.GetEnumValue(40560)));
                rows[ConstantTable.GetEnumValue(40564)].Height = ConstantTable.GetEnumValue(40568);
                rows[ConstantTable.GetEnumValue(40572)].Cells.Add(new CellDefinition(dateTimeColumn, ConstantTable.GetEnumValue(40576), ConstantTable.GetEnumValue(40580), ConstantTable.GetEnumValue(40584)));
                rows[ConstantTable.GetEnumValue(40588)].Cells.Add(new CellDefinition(Res(39310), ConstantTable.GetEnumValue(40592), ConstantTable.GetEnumValue(40596), ConstantTable.GetEnumValue(40600)));
                rows[ConstantTable.GetEnumValue(40604)].Height = ConstantTable.GetEnumValue(40608);

                // The view is attached only to the child template, so master rows keep the
                // ordinary grid layout. ExplorerBar mode then presents the child template in the
                // grid's page view.
                GVT_Signatures.ViewDefinition = view;
                DigitalSignList.TableElement.PageViewMode = PageViewMode.ExplorerBar;
            }
            else
            {
                DataRowCollection rows = dataTable.Rows;

                // A row of three empty strings, one per master column, gives the grid a row to
                // show when there are no signatures.
                object[] sign_row = new object[3];
                sign_row[0] = "";
                sign_row[1] = "";
                sign_row[2] = "";

                DataRow dr = rows.Add(sign_row);

                dataSource.Tables.Add(dataTable);

                GridViewTemplate emptyTemplate = new GridViewTemplate();
                // This template is given the whole DataSet rather than a single table.
                emptyTemplate.DataSource = dataSource;
                DigitalSignList.MasterTemplate.Templates.Add(emptyTemplate);

                DigitalSignList.DataSource = dataSource.Tables[0];
            }
            DigitalSignList.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

            // Both branches leave at least one master row, so the row lookup here has rows to
            // index into. The index itself comes from ConstantTable.
            RadGridCurrentRowSetter.Invoke(DigitalSignList, GridViewRowAt.Invoke(RadGridViewRowsGetter.Invoke(DigitalSignList), ConstantTable.GetEnumValue(40640)));
            // The final settings for the group panel, deleting, grouping and editing apply to the
            // whole grid in both branches.
            RadGridShowGroupPanelSetter.Invoke(DigitalSignList, ConstantTable.GetEnumValue(40644) != 0);
            RadGridViewAllowDeleteRowSetter.Invoke(DigitalSignList, ConstantTable.GetEnumValue(40648) != 0);
            RadGridEnableGroupingSetter.Invoke(DigitalSignList, ConstantTable.GetEnumValue(40652) != 0);
            RadGridViewAllowEditRowSetter.Invoke(DigitalSignList, ConstantTable.GetEnumValue(40656) != 0);
        }
    }
}
