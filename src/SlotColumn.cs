/*
 * Builds a column's starting cells stacked downward from y 0. Its lowest three cells are tied to
 * rows 2, 1 and 0 of the shared front-symbol table: on first load their random symbols are
 * recorded, and afterwards the stored ones are restored.
 */
using UnityEngine;

public class SlotColumn : BaseSlotColumn
{
    public override void GenegrateCell()
    {
        ClearData();

        for (int i = AppSettings.InitColumnCellNumber - 1; i >= 0; i--)
        {
            SymbolIcon pres = GameObject.Instantiate(prefabSymbolIcon);
            pres.Initialize(this, i, GetRandomSymbol());
            pres.LocalPosition = new Vector3(0f, i * -CellHeight);
            lstSymbolIcon.Add(pres);
        }

        if (ThemeDataPool.isFirstLoadSymbol)
        {
            // Needs at least three cells; list entries 0 to 2 are the lowest cells, so entry 0
            // maps to row 2.
            for (int i = 0; i < 3; i++)
            {
                ThemeDataPool.AddPreFrontSymbol(2 - i, columnIndex, lstSymbolIcon[i].symbolType);
            }
        }
        else
        {
            ThemeDataPool.ReplacePreFrontSymbol(columnIndex);
            for (int i = 0; i < 3; i++)
            {
                SymbolIcon symbol = lstSymbolIcon[i].GetComponent<SymbolIcon>();
                symbol.symbolType = ThemeDataPool.dicPreFrontSymbol[2 - i][columnIndex];
            }
        }

    }

}
