/*
 * Kinds of input control, coded 1 to 12 and explicitly backed by int, which is also the default.
 */
namespace RenreLia.Model.Registrations
{
    public enum ERenderTypeDTO : int
    {
        Radio = 1,
        DropDownList = 2,
        Checkbox = 3,
        Listbox = 4,
        Textbox = 5,
        Textarea = 6,
        Autocomplete = 7,
        File = 8,
        Password = 9,
        Image = 10,
        MultiBox = 11,
        CheckboxList = 12
    }
}
