// Switches between child objects (tabs or frames of a sequence), as DCTab does.
public class DCTabSelect : DCTab
{
}
