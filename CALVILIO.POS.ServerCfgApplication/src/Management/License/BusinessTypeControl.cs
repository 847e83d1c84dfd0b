/*
 * Builds a two-part business type picker: the first combo box holds the business types, and the
 * second holds the subtypes for the chosen type. The designer wires type changes to a handler that
 * clears and refills the subtype list. The Text property reads and writes both boxes as one
 * "type:subtype" string, so the subtype can only match an entry once the type's list is loaded.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.POS.ServerCfgApplication.Management.License
{
    /// <summary>
    /// Combobox con tipologias de negocio-subtipología de negocio.
    /// </summary>
    public partial class BusinessTypeControl : UserControl
    {
        public BusinessTypeControl()
        {
            InitializeComponent();

            // The empty first entry lets no type be chosen, which disables the subtype box and
            // makes Text return an empty string.
            this.cmbType.Items.AddRange(new object[] { 
                "", 
                "Restauración",
                "Comercio",
                "Alimentación"
            });
        }

        /// <summary>
        /// Devuelve el texto completo de la combobox.
        /// </summary>
        public override string Text
        {
            // Text is routed through BusinessType, so callers read and write the combined value
            // rather than the control's own caption.
            get { return this.BusinessType; }
            set { this.BusinessType = value; }
        }

        /// <summary>
        /// Devuelve el texto completo de la combobox.
        /// </summary>
        private string BusinessType
        {
            get 
            { 
                // A half-filled choice counts as nothing, so "Comercio" with an empty subtype
                // gives "".
                if (this.cmbType.Text == string.Empty || this.cmbSubtype.Text == string.Empty)
                {
                    return string.Empty;
                }

                // For example, "Comercio" and "Textil" give "Comercio:Textil".
                return this.cmbType.Text + ":" + this.cmbSubtype.Text; 
            }

            set
            {
                // A null value is treated as empty, so it reaches the else branch and sets an
                // empty type.
                value = value ?? string.Empty;
                // Only the first colon splits the value, so "A:b:c" gives type "A" and subtype
                // "b:c".
                int indexOfSeparator = value.IndexOf(":");
                // The type is set first so that its SelectedIndexChanged handler refills the
                // subtype list before the subtype text is matched against it.
                if (indexOfSeparator >= 0)
                {
                    // Part 1 - Tipología de negocio
                    this.cmbType.Text = value.Substring(0, indexOfSeparator);
                    // Part 2 - Subtipología de negocio
                    this.cmbSubtype.Text = value.Substring(indexOfSeparator + 1);
                }
                else
                {
                    // Complete
                    this.cmbType.Text = value;
                }
            }
        }

        /// <summary>
        /// Runs on every type change, including changes made through the Text setter.
        /// </summary>
        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string type = this.cmbType.Text;
            this.cmbSubtype.Enabled = type != string.Empty;

            // The list is cleared before each refill so subtypes from the previous type do not
            // remain.
            this.cmbSubtype.Items.Clear();

            const string None = "";
            const string Other = "Otro tipo";

            // Editamos los items que hay en la subtipologia en funcion del tipo
            switch (type)
            {
                // Each list starts with the empty None entry, so Text stays empty until a real
                // subtype is picked. Each list ends with "Otro tipo" as a catch-all choice.
                case "Restauración":
                    this.cmbSubtype.Items.AddRange(new object[]
                        {
                            None,
                            "Bar",
                            "Beach club",
                            "Cafetería",
                            "Colectividad",
                            "Food truck",
                            "Heladería",
                            "Hotel",
                            "Ocio nocturno",
                            "Restaurante a la carta",
                            "Restaurante autoservicio",
                            "Restaurante buffet",
                            "Restaurante fastfood",
                            Other
                        });
                    break;
                case "Comercio":
                    this.cmbSubtype.Items.AddRange(new object[]
                        {
                            None,
                            "Bazar",
                            "Bodega/Vinoteca",
                            "Electrónica",
                            "Ferretería",
                            "Juguetería",
                            "Perfumería",
                            "Librería/papelería",
                            "Mascotas",
                            "Peluquería/centro de estética",
                            "Textil",
                            "Zapatería",
                            Other
                        });
                    break;
                case "Alimentación":
                    this.cmbSubtype.Items.AddRange(new object[]
                        {
                            None,
                            "Asador de pollos",
                            "Carnicería",
                            "Comida para llevar",
                            "Embutidos",
                            "Frutería",
                            "Panadería",
                            "Pastelería",
                            "Pescadería",
                            "Supermercado",
                            Other
                        });
                    // Any other type, including the empty one, matches no case and leaves the
                    // subtype list empty.
                    break;
            }
        }
    }
}
