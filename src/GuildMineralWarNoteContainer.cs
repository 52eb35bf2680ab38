/*
 * Empty IContainer component with no fields and no-op Start and Update.
 */
using UnityEngine;
public class GuildMineralWarNoteContainer: IContainer 
{
   public GuildMineralWarNoteContainer()
    {
    }
    private void Start()
    {
        
    }
    
    private void Update()
    {
        
    }
}
