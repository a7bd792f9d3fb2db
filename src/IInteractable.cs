// Объект, с которым игрок взаимодействует инструментом
public interface IInteractable
{
    ObjectSO.InteractionType InteractionType { get; }
    void Interact(PlayerInteract player, string toolCode);
}
