/*
 * Submenu identifiers with implicit values counting from zero in declaration order.
 */
namespace BravoNor
{
    public enum SubMenuID 
    { 
        submenu_main,
        submenu_personals, 
        submenu_attendance, 
        submenu_canteen, 
        submenu_production, 
        submenu_shifts, 
        submenu_carfleet 
    }
}
