/*
 * Builds a level once, on Awake, by placing block prefabs left to right from the origin. It picks
 * a difficulty and a section count, then shuffles a list of special block types, one for each gap
 * between sections. It places a start block, then runs of path blocks with a special block after
 * every run but the last, and finally an end block. Each placed block moves the next spawn point
 * on by its width and end height.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Blocks
{
    public GameObject block;
    public float width;
    public float endHeight;
    public int difficultyMin;
    public int difficultyMax;
}

public class LevelManager : MonoBehaviour
{

    public gameManager myGameManager;
    public List<Blocks> startBlocks;
    public List<Blocks> endBlocks;
    public List<Blocks> pathBlocks;
    public List<Blocks> eventBlocks;
    public List<Blocks> extractionBlocks;
    public List<Blocks> nextLevelBlocks;
    public List<Blocks> bossBlocks;
    public GameObject prevPath;

    void createLevel()
    {
        int thisLevelDifficulty = 1;
        int extractionInstantiatedTimes = 0;
        int thisLevelBlockAmount, thisLevelPathAmount;
        List<string> blockTypes = new List<string>();

        Blocks chosenBlock;
        float currentWidth, currentHeight;

        //Global difficulty balance: the depth, capped at 5
        if (myGameManager.levelDepth > 1) { thisLevelDifficulty = myGameManager.levelDepth < 6 ? myGameManager.levelDepth : 5; }
    
        // Random.Range with ints excludes the max, so there are 2+d to 1+2d sections: always 3 at
        // difficulty 1, and 7 to 11 at difficulty 5.
        thisLevelBlockAmount = Random.Range(2 + thisLevelDifficulty, 2 + (thisLevelDifficulty * 2));

        //Level layout generation
        for(int i =0; i < thisLevelBlockAmount - 1; i++)
        {
            // There is one slot per gap. Slot 0 is the exit (nextLevel below difficulty 5,
            // extraction at 5) and slot 1 is the boss, so at difficulty 1 only these two slots
            // exist.
            if (i == 0)
            {
                if (thisLevelDifficulty < 5)
                {
                    blockTypes.Add("nextLevel");
                }
                else
                {
                    blockTypes.Add("extraction");
                }
            }
            else if (i == 1)
            {
                blockTypes.Add("boss");
            }
            else if (extractionInstantiatedTimes == 0 && Random.Range(0, 2) > 0)
            {
                // Each later slot becomes an extraction on a coin flip, at most once through this
                // branch; the rest are events.
                blockTypes.Add("extraction");
                extractionInstantiatedTimes++;
            }
            else
            {
                blockTypes.Add("event");
            }
        }

        for (int i = 0; i < thisLevelBlockAmount - 1; i++) //this randomizes the list
        {
            // Swaps slot i with any slot, so the exit and boss can land in any gap.
            int randomIndex = Random.Range(0, thisLevelBlockAmount - 1);
            string temp = blockTypes[randomIndex];
            blockTypes[randomIndex] = blockTypes[i];
            blockTypes[i] = temp;
        }

        //Level instantiation
        //startBlock
        currentWidth = 0;
        currentHeight = 0;

        chosenBlock = randomBlock(startBlocks, thisLevelDifficulty);
        Instantiate(chosenBlock.block, new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 1));
        currentWidth += chosenBlock.width;
        currentHeight += chosenBlock.endHeight;

        // Runs one more time than there are slots; the last run of path blocks gets no special
        // block, which is why the lookup below is guarded.
        for (int j = 0; j < thisLevelBlockAmount; j++)
        {
            thisLevelPathAmount = Random.Range(2, 6);
            // Picks are re-rolled until they differ from the previous path block, so two in a row
            // are never the same, unless only one path block fits the difficulty.
            prevPath = null;
            //pathBlocks
            for (int i = 0; i < thisLevelPathAmount; i++)
            {
                do
                {
                    chosenBlock = randomBlock(pathBlocks, thisLevelDifficulty);
                }
                while (chosenBlock.block == prevPath && filterBlocks(pathBlocks, thisLevelDifficulty).Count > 1);

                // For example, a block of width 10 and endHeight 2 placed at (30, 4) moves the
                // next spawn point to (40, 6).
                Instantiate(chosenBlock.block, new Vector3(currentWidth, currentHeight, 0), new Quaternion(0, 0, 0, 1));
                currentWidth += chosenBlock.width;
                currentHeight += chosenBlock.endHeight;
                prevPath = chosenBlock.block;
            }

            if(j < thisLevelBlockAmount - 1)
            {
                //eventBlocks or nextLevelBlock or boss or extraction
                if (blockTypes[j] == "nextLevel")
                {
                    chosenBlock = randomBlock(nextLevelBlocks, thisLevelDifficulty);
                }
                else if (blockTypes[j] == "boss")
                {
                    chosenBlock = randomBlock(bossBlocks, thisLevelDifficulty);
                }
                else if(blockTypes[j] == "extraction")
                {
                    chosenBlock = randomBlock(extractionBlocks, thisLevelDifficulty);
                }
                else
                {
                    chosenBlock = randomBlock(eventBlocks, thisLevelDifficulty);
                }
                
                Instantiate(chosenBlock.block, new Vector3(currentWidth, currentHeight, 0), new Quaternion(0, 0, 0, 1));
                currentWidth += chosenBlock.width;
                currentHeight += chosenBlock.endHeight;
            }
        }

        //endBlock
        chosenBlock = randomBlock(endBlocks, thisLevelDifficulty);
        Instantiate(chosenBlock.block, new Vector3(currentWidth, currentHeight, 0), new Quaternion(0, 0, 0, 1));
    }

    /// <summary>
    /// Draws uniformly from the fitting blocks; if none fit, it indexes an empty list and throws,
    /// so every pool needs a block for each level used.
    /// </summary>
    Blocks randomBlock(List<Blocks> thisBlocks, int level)
    {
        var inDifficultyBlocks = filterBlocks(thisBlocks, level);

        return inDifficultyBlocks[Random.Range(0, inDifficultyBlocks.Count)];
    }

    List<Blocks> filterBlocks(List<Blocks> thisBlocks, int level)
    {
        // Keeps blocks with difficultyMin <= level < difficultyMax: min 1 and max 3 fits levels 1
        // and 2 only.
        return thisBlocks.Where(thisBlock => thisBlock.difficultyMin <= level).Where(thisBlock => thisBlock.difficultyMax > level).ToList();
    }

    void Awake()
    {
        // Runs in Awake, so myGameManager and the pools must already be set in the scene.
        createLevel();
    }
}
