/*
 * Replaces the data form's default item generation: the form passes in the bound object's
 * properties, and each property becomes one editor item chosen by its name.
 */
using System.Collections.Generic;
using System.Reflection;
using Syncfusion.XForms.DataForm;

namespace DaldeLia
{
    public class DataFormItemManagerExt : DataFormItemManager
    {
        private SfDataForm sfDataForm;

        public DataFormItemManagerExt(SfDataForm dataForm) : base(dataForm)
        {
            this.sfDataForm = dataForm;
        }

        /// <summary>
        /// Builds a fresh list in the order itemProperties enumerates it, with exactly one item per
        /// property and none skipped.
        /// </summary>
        protected override List<DataFormItemBase> GenerateDataFormItems(PropertyInfoCollection itemProperties, List<DataFormItemBase> dataFormItems)
        {
            List<DataFormItemBase> _dataFormItems = new List<DataFormItemBase>();

            foreach (KeyValuePair<string, PropertyInfo> item in itemProperties)
            {
                DataFormItem dataFormItem;

                // The key match is exact and case-sensitive, so a property named "Id" falls
                // through to the text editor.
                if (item.Key == "ID")
                {
                    // Zero decimal digits makes the numeric editor show and edit an ID as a whole
                    // number.
                    dataFormItem = new DataFormNumericItem()
                    {
                        Name = item.Key,
                        Editor = "Numeric",
                        MaximumNumberDecimalDigits = 0
                    };
                }
                else if (item.Key == "Name")
                {
                    dataFormItem = new DataFormTextItem()
                    {
                        Name = item.Key,
                        Editor = "Text",
                    };
                }
                else
                {
                    // Every property other than ID gets a plain text editor.
                    dataFormItem = new DataFormTextItem()
                    {
                        Name = item.Key,
                        Editor = "Text",
                    };
                }
                _dataFormItems.Add(dataFormItem);
            }
            return _dataFormItems;
        }
    }
}
