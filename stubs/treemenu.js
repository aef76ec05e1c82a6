// Stand-in for the tree-menu script the portal's keyword tree was written for: gFld makes a
// folder, insFld puts one folder into another, and drawTree writes foldersTree as nested lists
// of links. ICONPATH is where the script's icons would be.
var ICONPATH = '../../../images/';
function gFld(description, link) {
  return { description: description, link: link, children: [], iconSrc: '' };
}
function insFld(parent, child) {
  parent.children.push(child);
  return child;
}
function drawTree(folder) {
  var html = '<ul><li><a href=\'' + folder.link + '\'>' + folder.description + '</a>';
  for (var i = 0; i < folder.children.length; i++) html += drawTree(folder.children[i]);
  return html + '</li></ul>';
}
